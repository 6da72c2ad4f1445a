/*
 * Sorts a pressure and temperature point into one of the lettered subregions "3a" to "3z" by
 * comparing t with boundary temperatures that depend on p alone. Each T3xx method evaluates a
 * fixed-coefficient polynomial in p or in ln p, and T3ef is a straight line through the critical
 * point in Constants. GetRegion first picks a pressure band and then walks an else-if chain in
 * which each branch takes t up to the next boundary. Near the critical pressure it also splits at
 * Region4.TPSat.CalcTPSat(p) and caps at B23.T23(p). All methods are static and share no state.
 */
using System;

namespace ZalneRio.IAWPS.Boundaries
{
    internal class B3
    {
        /// <summary>
        /// Returns n0 + n1·p + n2·p² + n3·p³, so p = 0 gives 2014.6400420688 and p = 50 gives about
        /// 2157.95.
        /// </summary>
        public static Double H3ab(Double p)
        {

            Double[] n = { 2014.6400420688, 3.7469655013698, -0.021992190105419, 8.7513168600995E-05 };
            Double b = n[0] + n[1] * p + n[2] * Math.Pow(p, 2) + n[3] * Math.Pow(p, 3);

            return b;
        }

        /// <summary>
        ///  calculates the boundary between region 3a and 3b,
        ///  the constant enthalpy curve of 2014.640042048800 J/g
        /// </summary>
        public static Double T3ab(Double p)
        {
            // Sums n[i]·(ln p)^I[i] for exponents 0, 1, 2, -1 and -2. p must be above 0 and not 1:
            // at p = 1, ln p is 0, the negative powers become infinite and the sum is NaN.
            // GetRegion only calls it with p above 25. Example: p = 50 gives ln p ≈ 3.912 and a
            // result of about 709.5.
            Double[] n = { 1547.9364212942, -187.66121949011, 21.314463222211, -1918.8749886429, 918.41970235945 };
            Double[] I = { 0, 1, 2, -1, -2 };
            Double z = 0;
            for (int i = 0; i < 5; i++)
            {
                z += n[i] * Math.Pow(Math.Log(p), I[i]);
            }
            return z;
        }

        /// <summary>
        ///  boundary of regions 3c and 3d in  Temp
        /// </summary>
        public static Double T3cd(Double p)
        {
            // Cubic in p with its exponents listed in I; p = 30 gives about 661.59 and p = 24
            // about 646.92.
            Double[] n = { 585.27696669635, 2.7823353220692, -0.012728354929588, 0.00015909074656273 };
            Double[] I = { 0, 1, 2, 3 };
            Double z = 0;

            for (int i = 0; i < 4; i++)
            {
                z += n[i] * Math.Pow(p, I[i]);
            }
            return z;

        }

        /// <summary>
        ///  calculate the boundary between regions 3e and 3f 
        /// </summary>
        public static Double T3ef(Double p)
        {

            // Line of slope 3.727888004 through (Pc, Tc), so p = Pc returns exactly 647.096. p =
            // 30 gives 647.096 + 3.727888004 × 7.936 ≈ 676.68, and p = 24 gives about 654.31.
            return 3.727888004 * (p - Constants.Pc) + Constants.Tc;


        }

        /// <summary>
        /// Quartic whose terms are of order 10^5 and largely cancel: at p = 24 they sum to about
        /// 653.27, between T3cd and T3ef, so every digit of the coefficients matters.
        /// </summary>
        public static Double T3gh(Double p)
        {
            Double[] n = { -24928.424090042, 4281.4358479155, -269.02917314013, 7.5160805111416, -0.078710524991038 };
            Double[] I = { 0, 1, 2, 3, 4 };
            Double z = 0;

            for (int i = 0; i < 5; i++)
            {
                z += n[i] * Math.Pow(p, I[i]);
            }
            return z;

        }

        /// <summary>
        /// Quartic in p; at p = 24 it gives about 656.17, which makes it the upper edge of "3i" for
        /// p from 23 to 25.
        /// </summary>
        public static Double T3ij(Double p)
        {
            Double[] n = { 584.81478164916, -0.61617932092462, 0.26076305089956, -0.0058707107686446, 5.1530818543308E-05 };
            Double[] I = { 0, 1, 2, 3, 4 };
            Double z = 0;

            for (int i = 0; i < 5; i++)
            {
                z += n[i] * Math.Pow(p, I[i]);
            }
            return z;

        }

        /// <summary>
        /// Quartic in p; at p = 24 it gives about 661.97. Every band from 20.5 to 25 has a branch
        /// that puts t above it into "3k".
        /// </summary>
        public static Double T3jk(Double p)
        {
            Double[] n = { 617.22977206844, -7.7060027014168, 0.6970725968519, -0.015739183984802, 0.00013789749268419 };
            Double[] I = { 0, 1, 2, 3, 4 };
            Double z = 0;

            for (int i = 0; i < 5; i++)
            {
                z += n[i] * Math.Pow(p, I[i]);
            }
            return z;

        }

        /// <summary>
        /// Cubic in p, used only between 22.5 and 23 to part "3m" from "3n".
        /// </summary>
        public static Double T3mn(Double p)
        {
            Double[] n = { 535.33948374238, 7.6197812272013, -0.15836572544165, 0.0019287105450811 };
            Double[] I = { 0, 1, 2, 3 };
            Double z = 0;

            for (int i = 0; i < 4; i++)
            {
                z += n[i] * Math.Pow(p, I[i]);
            }
            return z;

        }

        /// <summary>
        /// Same ln p form as T3ab; between 22.5 and 23 it parts "3o" from "3p".
        /// </summary>
        public static Double T3op(Double p)
        {
            Double[] n = { 969.46137240021, -332.50017044128, 64.285959846607, 773.84593576822, -1523.1373293708 };
            Double[] I = { 0, 1, 2, -1, -2 };
            Double z = 0;

            for (int i = 0; i < 5; i++)
            {
                z += n[i] * Math.Pow(Math.Log(p), I[i]);
            }
            return z;

        }

        /// <summary>
        /// Cubic in p; near Pc it parts "3q" from "3u".
        /// </summary>
        public static Double T3qu(Double p)
        {
            Double[] n = { 565.60364823913, 5.2906225822122, -0.10202063961102, 0.0012224030107015 };
            Double[] I = { 0, 1, 2, 3 };
            Double z = 0;

            for (int i = 0; i < 4; i++)
            {
                z += n[i] * Math.Pow(p, I[i]);
            }
            return z;

        }

        /// <summary>
        /// Cubic in p; parts "3x" below from "3r" above.
        /// </summary>
        public static Double T3rx(Double p)
        {
            Double[] n = { 584.56120252001, -1.0296102516367, 0.24329336270045, -0.002949050447408 };
            Double[] I = { 0, 1, 2, 3 };
            Double z = 0;

            for (int i = 0; i < 4; i++)
            {
                z += n[i] * Math.Pow(p, I[i]);
            }
            return z;

        }

        public static Double T3uv(Double p)
        {
            Double[] n = { 528.19964626306, 8.9057960213531, -0.22281413490376, 0.002867916822637 };
            Double[] I = { 0, 1, 2, 3 };
            Double z = 0;

            for (int i = 0; i < 4; i++)
            {
                z += n[i] * Math.Pow(p, I[i]);
            }
            return z;

        }

        /// <summary>
        /// Same ln p form as T3ab; it is the top of "3w" or "3z" above Pc, and of "3z" on the hot
        /// side of saturation just below Pc.
        /// </summary>
        public static Double T3wx(Double p)
        {
            Double[] n = { 7.2805260914538, 97.350586986195, 14.737049118319, 329.19621399838, 873.37166868242 };
            Double[] I = { 0, 1, 2, -1, -2 };
            Double z = 0;

            for (int i = 0; i < 5; i++)
            {
                z += n[i] * Math.Pow(Math.Log(p), I[i]);
            }
            return z;

        }

        /// <summary>
        /// Returns an empty string when p is at or below 16.5291642526045, when p is above 100, or
        /// when t matches no branch of its band. Each branch re-evaluates its boundary functions,
        /// so one call may compute the same polynomial several times.
        /// </summary>
        public static String GetRegion(Double p, Double t)
        {

            string r = String.Empty;
            // Above 40, only T3ab(p) splits the band; at p = 50 the cut lies near 709.5.
            if (p > 40 && p <= 100)
            {
                if (t <= T3ab(p))
                {
                    r = "3a";
                }
                else
                {
                    r = "3b";
                }

            }
            else if (p > 25 && p <= 40)
            {
                // The cuts rise as T3cd, T3ab and T3ef; at p = 30 they lie near 661.59, 671.45 and
                // 676.68, so t = 670 gives "3d".
                if (t <= T3cd(p))
                {
                    r = "3c";
                }

                else if (t > T3cd(p) && t <= T3ab(p))
                {
                    r = "3d";
                }
                else if (t > T3ab(p) && t <= T3ef(p))
                {
                    r = "3e";
                }
                else if (t > T3ef(p))
                {
                    r = "3f";
                }
            }
            else if (p > 23.5 && p <= 25)
            {
                // The cuts rise as T3cd, T3gh, T3ef, T3ij and T3jk; at p = 24 they lie near
                // 646.92, 653.27, 654.31, 656.17 and 661.97. So t = 650 gives "3g" and t = 660
                // gives "3j".
                if (t <= T3cd(p))
                {
                    r = "3c";
                }

                else if (t > T3cd(p) && t <= T3gh(p))
                {
                    r = "3g";
                }

                else if (t > T3gh(p) && t <= T3ef(p))
                {
                    r = "3h";
                }

                else if (t > T3ef(p) && t <= T3ij(p))
                {
                    r = "3i";
                }

                else if (t > T3ij(p) && t <= T3jk(p))
                {
                    r = "3j";
                }

                else if (t > T3jk(p))
                {
                    r = "3k";
                }
            }
            else if (p > 23 && p <= 23.5)
            {
                // The curves are the same as in the band above, but the slice between T3cd and
                // T3gh is "3l".
                if (t <= T3cd(p))
                {
                    r = "3c";
                }

                else if (t > T3cd(p) && t <= T3gh(p))
                {
                    r = "3l";
                }

                else if (t > T3gh(p) && t <= T3ef(p))
                {
                    r = "3h";
                }

                else if (t > T3ef(p) && t <= T3ij(p))
                {
                    r = "3i";
                }

                else if (t > T3ij(p) && t <= T3jk(p))
                {
                    r = "3j";
                }

                else if (t > T3jk(p))
                {
                    r = "3k";
                }

            }
            else if (p > 22.5 && p <= 23)
            {
                // T3mn adds a cut between T3gh and T3ef, and T3op adds one between T3ef and T3ij.
                if (t <= T3cd(p))
                {
                    r = "3c";
                }

                else if (t > T3cd(p) && t <= T3gh(p))
                {
                    r = "3l";
                }

                else if (t > T3gh(p) && t <= T3mn(p))
                {
                    r = "3m";
                }

                else if (t > T3mn(p) && t <= T3ef(p))
                {
                    r = "3n";
                }

                else if (t > T3ef(p) && t <= T3op(p))
                {
                    r = "3o";
                }

                else if (t > T3op(p) && t <= T3ij(p))
                {
                    r = "3p";
                }

                else if (t > T3ij(p) && t <= T3jk(p))
                {
                    r = "3j";
                }

                else if (t > T3jk(p))
                {
                    r = "3k";
                }
            }
             else if (p > 21.04336732 && p <= 22.5)
            {
                // The pressure range is split again here. Above Pc there are two groups. Below Pc,
                // the groups for t at or below saturation and for t at or above it split at
                // different pressures: 21.93161551 and 21.90096265.
                if (p > 22.11 && p <= 22.5)
                {
                    // The chain starts at 623.15 and ends at B23.T23(p). A t outside that span
                    // fails every test here, and the result stays empty.
                    if (t >= (623.15) && t <= T3cd(p))
                    {
                        r = "3c";
                    }

                    else if (t > T3cd(p) && t <= T3qu(p))
                    {
                        r = "3q";
                    }

                    else if (t > T3qu(p) && t <= T3uv(p))
                    {
                        r = "3u";
                    }

                    else if (t > T3uv(p) && t <= T3ef(p))
                    {
                        r = "3v";
                    }

                    else if (t > T3ef(p) && t <= T3wx(p))
                    {
                        r = "3w";
                    }

                    else if (t > T3wx(p) && t <= T3rx(p))
                    {
                        r = "3x";
                    }

                    else if (t > T3rx(p) && t <= T3jk(p))
                    {
                        r = "3r";
                    }

                    else if (t > T3jk(p) && t <= B23.T23(p))
                    {
                        r = "3k";
                    }
                }
                else if (p > Constants.Pc && p <= 22.11)
                {
                    // These are the same cuts as in the group above, but the slices on either side
                    // of T3ef are "3y" and "3z".
                    if (t >= (623.15) && t <= T3cd(p))
                    {
                        r = "3c";
                    }

                    else if (t > T3cd(p) && t <= T3qu(p))
                    {
                        r = "3q";
                    }

                    else if (t > T3qu(p) && t <= T3uv(p))
                    {
                        r = "3u";
                    }

                    else if (t > T3uv(p) && t <= T3ef(p))
                    {
                        r = "3y";
                    }

                    else if (t > T3ef(p) && t <= T3wx(p))
                    {
                        r = "3z";
                    }

                    else if (t > T3wx(p) && t <= T3rx(p))
                    {
                        r = "3x";
                    }

                    else if (t > T3rx(p) && t <= T3jk(p))
                    {
                        r = "3r";
                    }

                    else if (t > T3jk(p) && t <= B23.T23(p))
                    {
                        r = "3k";
                    }
                }
                else if (p > 21.93161551 && p <= Constants.Pc && t <= Region4.TPSat.CalcTPSat(p))
                {
                    // The groups that test t at or below saturation come first, so a t exactly at
                    // saturation lands here.
                    if (t >= 623.15 && t <= T3cd(p))
                    {
                        r = "3c";
                    }

                    else if (t > T3cd(p) && t <= T3qu(p))
                    {
                        r = "3q";
                    }

                    else if (t > T3qu(p) && t <= T3uv(p))
                    {
                        r = "3u";
                    }

                    else if (t > T3uv(p))
                    {
                        r = "3y";
                    }
                }
                else if (p > 21.04336732 && p <= 21.93161551 && t <= Region4.TPSat.CalcTPSat(p))
                {
                    // The final else gives "3u" to every t that is not placed in "3c" or "3q".
                    if (t >= 623.15 && t <= T3cd(p))
                    {
                        r = "3c";
                    }

                    else if (t > T3cd(p) && t <= T3qu(p))
                    {
                        r = "3q";
                    }

                    else
                    {
                        r = "3u";
                    }
                }

                else if (p > 21.90096265 && p <= Constants.Pc && t >= Region4.TPSat.CalcTPSat(p))
                {
                    // No curve lies below T3wx here, so everything from saturation up to T3wx is
                    // "3z".
                    if (t <= T3wx(p))
                    {
                        r = "3z";
                    }

                    else if (t > T3wx(p) && t <= T3rx(p))
                    {
                        r = "3x";
                    }

                    else if (t > T3rx(p) && t <= T3jk(p))
                    {
                        r = "3r";
                    }

                    else if (t > T3jk(p) && t <= B23.T23(p))
                    {
                        r = "3k";
                    }
                }
                else if (p > 21.04336732 && p <= 21.90096265 && t >= Region4.TPSat.CalcTPSat(p))
                {
                    if (t <= T3rx(p))
                    {
                        r = "3x";
                    }
                    else if (t > T3rx(p) && t <= T3jk(p))
                    {
                        r = "3r";
                    }

                    else if (t > T3jk(p) && t <= B23.T23(p))
                    {
                        r = "3k";
                    }
                }

            }
            else if (p > 20.5 && p <= 21.04336732)
            {
                // Saturation parts "3s" from "3r". Above T3jk the result is "3k", with no B23.T23
                // cap.
                if (t <= T3cd(p))
                {
                    r = "3c";
                }

                else if (t > T3cd(p) && t <= Region4.TPSat.CalcTPSat(p))
                {
                    r = "3s";
                }

                else if (t > Region4.TPSat.CalcTPSat(p) && t <= T3jk(p))
                {
                    r = "3r";
                }

                else if (t > T3jk(p))
                {
                    r = "3k";
                }

            }

            else if (p > 19.008811891739289 && p <= 20.5)
            {
                if (t <= T3cd(p))
                {
                    r = "3c";
                }

                else if (t > T3cd(p) && t <= Region4.TPSat.CalcTPSat(p))
                {
                    r = "3s";
                }

                else if (t > Region4.TPSat.CalcTPSat(p))
                {
                    r = "3t";
                }
            }

            else if (p > 16.5291642526045 && p <= 19.008811891739289)
            {
                // Only saturation decides here: at or below it "3c", above it "3t".
                if (t <= Region4.TPSat.CalcTPSat(p))
                {
                    r = "3c";
                }

                else
                {
                    r = "3t";
                }
            }

            return r;
        }
    }
}
