/*
 * Gives boundary curves near region 2 as closed-form functions of one variable. P2bc maps enthalpy
 * to pressure with a quadratic, and H2bc inverts that curve to get enthalpy from pressure. H2ab
 * gives enthalpy from entropy with a cubic. The methods share no state, and each builds its own
 * coefficient table on every call.
 */
namespace ZalneRio.IAWPS.Boundaries
{
    //-----------------------------------------------------------------------
    //
    // B2
    //
    // Boundaries functions for Region 2
    //-----------------------------------------------------------------------
    class B2
    {
        //-----------------------------------------------------------------------
        // H2BC
        //
        // returns right bound(enthalpy), given pressure
        //-----------------------------------------------------------------------
        public static double H2bc(double p)
        {
            // H2bc reads only n[2], n[3] and n[4]; the first two entries keep the table identical
            // to the one in P2bc.
            double[] n = new double[]{905.842785147230, -0.679557863992410, 0.000128090027301360, 
                                      2652.65719084280, 4.52575789059480};
            double h2bc = 0.0;

            // Takes the square root of a scaled pressure offset, so a p below n[4] gives a
            // negative argument and the result is NaN.
            h2bc = n[3] + System.Math.Sqrt((p - n[4])/n[2]);

            return(h2bc);
        }
        
        //-----------------------------------------------------------------------
        // P2BC
        //
        // returns right bound(pressure), given enthalpy
        //-----------------------------------------------------------------------
        public static double P2bc(double h)
        {
            double[] n = new double[]{905.842785147230, -0.679557863992410, 0.000128090027301360, 
                                      2652.65719084280, 4.52575789059480};
            double p2bc = 0.0;
            
            // Quadratic in h, so any finite h gives a finite pressure.
            p2bc = n[0] + n[1] * h + n[2] * h * h;

            return(p2bc);
        }
        
        //-----------------------------------------------------------------------
        // H2AB
        //
        // returns left bound(enthalpy), given entropy
        //
        //-----------------------------------------------------------------------
        public static double H2ab(double s)
        {
            double[] n = new double[]{-3498.98083432140, 2575.60716905880, -421.073558227970, 27.6349063799940};
            // Cubic polynomial in s with no division or root, so every finite s gives a finite
            // result.
            double h2ab = n[0] + n[1] * s + n[2] * System.Math.Pow(s, 2.0) + n[3] * System.Math.Pow(s, 3.0);

            return(h2ab);
        }
    }
    
}
