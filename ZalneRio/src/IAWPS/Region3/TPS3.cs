namespace ZalneRio.IAWPS.Region3
{
    public static class TPS3
    {
        //-----------------------------------------------------------------------
        //
        // TPS3a
        //
        // Backward equation T(p,s) for region 3a
        //-----------------------------------------------------------------------
        public static double CalcTPS3a(double p, double s)
        {
            // The ni, Ii and Ji arrays are parallel tables of 33 entries each. Term i is ni[i] *
            // pi^Ii[i] * tau^Ji[i], so changing the length of one table means changing the other
            // two and the loop bound.
            double[] ni = new double[]{1.5004200826388e9, -1.5939725848042e11, 0.0005021811402179800, -67.20577678554700,
                                       1450.5854540446, -8238.8953488889, -0.15485221423385, 11.230504674670, -29.700021348282,
                                       4.385651326355e10, 0.0013783783863546, -2.9747852715746, 9.7177794734941e12, -0.00005715277670524,
                                       28830.794977842, -7.444282892627e13, 12.801732484892, -368.27554588907, 6.6476890477918e15, 0.044935925195888,
                                       -4.2289783609966, -0.24061437643418, -4.7434136525492, 0.72409399912611, 0.92387434969590, 3.9904365528102,
                                       0.038406665186801, -0.0035934436557185, -0.73519644882165, 0.18836704839613, 0.00014106426681870, -0.0025741850149634, 0.0012322002485156
                                      };
            double[] Ii = new double[]{-12.0, -12.0, -10.0, -10.0, -10.0, -10.0, -8.0, -8.0, -8.0, -8.0, -6.0, -6.0, -6.0, -5.0, -5.0, -5.0,
                                       -4.0, -4.0, -4.0, -2.0, -2.0, -1.0, -1.0, 0.0, 0.0, 0.0, 1.0, 2.0, 2.0, 3.0, 8.0, 8.0, 10.0
                                      };
            double[] Ji = new double[]{28.0, 32.0, 4.0, 10.0, 12.0, 14.0, 5.0, 7.0, 8.0, 28.0, 2.0, 6.0, 32.0, 0.0, 14.0, 32.0,
                                      6.0, 10.0, 36.0, 1.0, 4.0, 1.0, 6.0, 0.0, 1.0, 4.0, 0.0, 0.0, 3.0, 2.0, 0.0, 1.0, 2.0
                                     };
            double t = 0.0;
            // Reduced entropy. For example, s = 4.4 gives tau = 1 - 0.703 = 0.297. Negative Ii
            // exponents make the sum blow up as pi nears zero, so the inputs must stay inside
            // region 3a.
            double tau = s/4.4 - 0.703;
            // Reduced pressure, with p in the same units as the 100.0 divisor. For example, p =
            // 100 gives pi = 1.24.
            double pi = p/100.0 + 0.24;
            // The loop bound 33 must match the table length. A shorter table would throw
            // IndexOutOfRangeException.
            for (var i=0; i<33; i++)
                t = t + ni[i] * System.Math.Pow(pi, Ii[i]) * System.Math.Pow(tau, Ji[i]);
            // Scales the dimensionless sum back to temperature. A sum of 1.0 returns 760.0.
            t = t * 760.0;
            
            return t;
        }
        
        
        //-----------------------------------------------------------------------
        //
        // TPS3b
        //
        // Backward equation T(p,s) for region 3b
        //-----------------------------------------------------------------------
        public static double CalcTPS3b(double p, double s)
        {
            // These are the region 3b tables, with 28 parallel entries in ni, Ii and Ji. They use
            // the same term form as region 3a but different coefficients and reducing constants.
            double[] ni = new double[]{0.52711170160166, -40.1317830052740, 153.020073134480, -2247.99398218830, -0.193993484669048,
                                       -1.40467557893770, 42.6799878114020, 0.752810643416740, 22.6657238616420, -622.873556909930,
                                       -0.660823667935400, 0.841267087271660, -25.3717501764400, 485.708963532950, 880.531517490560,
                                       2650155.92794630, -0.359287150025780, -656.991567673750, 2.41768149185370, 0.856873461222590,
                                       0.655143675313460, -0.213535213206410, 0.0056297495760635, -3.169557254504700e14, -0.000699997000152460,
                                       0.011984580321077, 0.0000193848122022100, -0.0000215095749182310
                                      };
            double[] Ii = new double[]{-12.0, -12.0, -12.0, -12.0, -8.0, -8.0, -8.0, -6.0, -6.0, -6.0, -5.0, -5.0, -5.0, -5.0, -5.0, -4.0,
                                       -3.0, -3.0, -2.0, 0.0, 2.0, 3.0, 4.0, 5.0, 6.0, 8.0, 12.0, 14.0
                                      };
            double[] Ji = new double[]{1.0, 3.0, 4.0, 7.0, 0.0, 1.0, 3.0, 0.0, 2.0, 4.0, 0.0, 1.0, 2.0, 4.0, 6.0, 12.0,
                                      1.0, 6.0, 2.0, 0.0, 1.0, 1.0, 0.0, 24.0, 0.0, 3.0, 1.0, 2.0
                                     };
            double t = 0.0;
            // Region 3b reducing shift. For example, s = 5.3 gives tau = 1 - 0.818 = 0.182.
            double tau = s/5.3 - 0.818;
            // For example, p = 100 gives pi = 1.76.
            double pi = p/100.0 + 0.76;
            // The loop bound 28 must match the length of the 3b tables.
            for (var i=0; i<28; i++)
                t = t + ni[i] * System.Math.Pow(pi, Ii[i]) * System.Math.Pow(tau, Ji[i]);
            // Scales the sum to temperature. A sum of 1.0 returns 860.0.
            t = t * 860.0;
            
            return t;
        }
    }
}
