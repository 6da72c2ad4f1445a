using ZalneRio.IAWPS.Region1;
using ZalneRio.IAWPS.Region2;
using ZalneRio.IAWPS.Region3;
using ZalneRio.IAWPS.Region4;

namespace ZalneRio.IAWPS.Boundaries
{
    /// <summary>
    /// This class contains methods which determine in which region is a thermodynamic point
    /// </summary>
    public static class BoundariesHelper
    {
        /// <summary>
        /// This method is used to determine to which region does a point that has p and t (P and T) as input belongs
        /// </summary>
        /// <param name="p">Pressure. Unit: MPa</param>
        /// <param name="t">Temperature. Unit: K</param>
        /// <returns>Region number. 1, 2, 3, 23, 4 or 5</returns>
        public static string GetRegionPT(double p, double t)
        {
            // An empty string is the result for any point outside the covered ranges, so callers
            // must check for it rather than expect a number.
            string regionNumber = "";

            // Regions 1 to 3 span 273.15 K to 1073.15 K up to 100 MPa, while the high-temperature
            // band above 1073.15 K is only accepted up to 50 MPa.
            bool isBetweenRegionPT1And3 = p >= Constants.Pt && p <= 100 && t >= 273.15 && t <= 1073.15;
            bool isBetweenRegionPT2And5 = p >= Constants.Pt && p <= 50 && t > 1073.15 && t <= 2273.15;
            if (!isBetweenRegionPT1And3 && !isBetweenRegionPT2And5) 
            {
                return regionNumber;
            }

            // The temperature bands are tested from hottest to coldest, so each later branch can
            // rely on t being at or below the previous upper bound.
            if (t > 1073.15 && t <= 2273.15)
            {
                regionNumber = "5"; // we are able to determinate the region just using the value of the temperature
            }
            else if (t > 863.15 && t <= 1073.15)
            {
                regionNumber = "2"; // we are able to determinate the region just using the value of the temperature
            }
            else if (t > 623.15 && t <= 863.15)
            {
                // Between 623.15 K and 863.15 K the B23 boundary pressure separates the region 3
                // family from region 2; a point exactly on it falls to region 2.
                double p23 = B23.P23(t);
                if (p > p23)
                {
                    // The region 3 helper returns a sub-region code, so the result here is not
                    // just "3".
                    regionNumber = B3.GetRegion(p, t); // we get the region of the point
                }
                else
                {
                    regionNumber = "2";
                }
            }
            else if (t >= 273.15 && t <= 623.15)
            {
                // Below 623.15 K the saturation pressure splits liquid (region 1) from vapour
                // (region 2); only an exact floating-point match yields region 4.
                double ptsat = PTSat.CalcPTSat(t);
                if (p > ptsat)
                {
                    regionNumber = "1";
                }
                else if (p < ptsat)
                {
                    regionNumber = "2";
                }
                else
                {
                    regionNumber = "4";
                }
            }
            
            return regionNumber;
        }

        /// <summary>
        /// This method is used to determine to which region does a point that has p and h as input belongs
        /// </summary>
        /// <param name="p">Pressure. Unit: MPa</param>
        /// <param name="h">Enthalpy. Unit: kJ/kg</param>
        /// <returns>Region number. B2bc. 1, 2a, 2b, 2c, 3a, 3b or 4</returns>
        public static string GetRegionPH(double p, double h)
        {
            // This flag is passed on to the region 2 enthalpy and entropy calls and is true only
            // up to 10 MPa.
            bool metastable = p <= 10; 
            string regionNumber = "";

            // The lower enthalpy limit is slightly below zero so that the coldest valid liquid
            // state is still accepted.
            bool isBetweenRegion1Region2And3 = p >= Constants.Pt && p <= 100 && h >= -0.041587373 && h <= 4500;
            if (!isBetweenRegion1Region2And3)
            {
                return regionNumber;
            }

            // The saturation pressure at 623.15 K is the highest pressure at which region 4 lies
            // next to regions 1 and 2 directly; above it region 3 sits in between.
            double ptSat = PTSat.CalcPTSat(623.15);
            if (p <= ptSat)
            {
                // Saturated liquid and vapour enthalpies at this pressure bound the two-phase
                // band; h between them means region 4.
                double tSat = TPSat.CalcTPSat(p);
                double hl1 = PT1.CalcPT1(p, tSat, OutputCodes.Enthalpy);
                double hv2 = PT2.CalcPT2(p, tSat, OutputCodes.Enthalpy, metastable);

                if (h <= hl1)
                {
                    regionNumber = "1";
                }
                else if (h >= hv2)
                {
                    // Up to 4 MPa vapour is always 2a; above it the B2bc enthalpy line separates
                    // 2c (lower h) from 2b.
                    if (p <= 4)
                    {
                        regionNumber = "2a";
                    }
                    else
                    {
                        double h2bc = B2.H2bc(p);
                        if (h <= h2bc)
                        {
                            regionNumber = "2c";
                        }
                        else
                        {
                            regionNumber = "2b";
                        }
                    }
                }
                else
                {
                    regionNumber = "4";
                }
            }
            else
            {
                // Above the 623.15 K saturation pressure, region 1 ends at the 623.15 K isotherm
                // and region 2 begins at the B23 temperature for this pressure.
                double t23 = B23.T23(p);
                double hl13 = PT1.CalcPT1(p, 623.15, OutputCodes.Enthalpy);
                double hv23 = PT2.CalcPT2(p, t23, OutputCodes.Enthalpy, metastable);

                if (h <= hl13)
                {
                    regionNumber = "1";
                }
                else if (h >= hv23)
                {
                    double h2bc = B2.H2bc(p);
                    if (h <= h2bc)
                    {
                        regionNumber = "2c";
                    }
                    else
                    {
                        regionNumber = "2b";
                    }
                }
                else
                {
                    // Between those two enthalpies the point is in region 3, split into 3a and 3b
                    // by the H3ab boundary.
                    double h3ab = B3.H3ab(p);
                    if (h <= h3ab)
                    {
                        regionNumber = "3a";
                    }
                    else
                    {
                        regionNumber = "3b";
                    }
                }
            }

            return regionNumber;
        }

        /// <summary>
        /// This method is used to determine to which region does a point that has p and s as input belongs
        /// </summary>
        /// <param name="p">Pressure. Unit: MPa</param>
        /// <param name="s">Entropy. Unit: kJ/kgK</param>
        /// <returns>Region number. 1, 2a, 2b, 2c, 3a, 3b or 4</returns>
        public static string GetRegionPS(double p, double s)
        {
            bool metastable = p <= 10;
            string regionNumber = "";

            // The entropy limits mirror the enthalpy limits of the p-h lookup, including a small
            // negative lower bound.
            bool isBetweenRegion1Region2And3 = p >= Constants.Pt && p<=100 && s >= -0.15455E-3 && s <= 12;
            if (!isBetweenRegion1Region2And3)
            {
                return regionNumber;
            }

            double ptSat = PTSat.CalcPTSat(623.15);
            if (p <= ptSat)
            {
                double tSat = TPSat.CalcTPSat(p);
                double sl1 = PT1.CalcPT1(p, tSat, OutputCodes.Entropy);
                double sv2 = PT2.CalcPT2(p, tSat, OutputCodes.Entropy,metastable);

                if (s <= sl1)
                {
                    regionNumber = "1";
                }
                else if (s >= sv2)
                {
                    // Vapour is 2a up to 4 MPa; above it the fixed entropy 5.85 splits 2c from 2b.
                    if (p <= 4)
                    {
                        regionNumber = "2a";
                    }
                    else if (s < 5.85)
                    {
                        regionNumber = "2c";
                    }
                    else
                    {
                        regionNumber = "2b";
                    }
                }
                else
                {
                    regionNumber = "4";
                }
            }
            else
            {
                double t23 = B23.T23(p);
                double sl13 = PT1.CalcPT1(p, 623.15, OutputCodes.Entropy);
                double sv23 = PT2.CalcPT2(p, t23, OutputCodes.Entropy, metastable);

                if (s <= sl13)
                {
                    regionNumber = "1";
                }
                else if (s >= sv23)
                {
                    if (s < 5.85)
                    {
                        regionNumber = "2c";
                    }
                    else
                    {
                        regionNumber = "2b";
                    }
                }
                else if (s <= Constants.Sc)
                {
                    regionNumber = "3a";
                }
                else
                {
                    regionNumber = "3b";
                }
            }

            return regionNumber;
        }
        /// <summary>
        /// This method is used to determine to which region does a point that has p and x as input belongs
        /// You should fill in the values of p and t, since h and s don't change when x changes (because p, t is changed)
        /// </summary>
        /// <param name="p">Pressure. Unit: MPa</param>
        /// <param name="x">x. Unit: -</param>
        /// <returns>always returns 4. we are in the region 4</returns>
        public static string GetRegionPX(double p, double x)
        {
            string regionNumber = "";
            // The upper bound 22.064 MPa limits quality inputs to pressures at or below it, since
            // only the two-phase region is returned.
            bool isBetweenRegion1Region2And3 = p >= Constants.Pt && p <= Constants.Pc && x >= 0 && x <= 1;
            if (!isBetweenRegion1Region2And3)
            {
                return regionNumber;
            }
            regionNumber = "4";

            return regionNumber;
        }

        /// <summary>
        /// This method is used to determine to which region does a point that has t and x as input belongs
        /// You should fill in the values of p and t, since h and s don't change when x changes (because p, t is changed)
        /// </summary>
        /// <param name="t">Temperature. Unit: K</param>
        /// <param name="x">x. Unit: -</param>
        /// <returns>always returns 4. we are in the region 4</returns>
        public static string GetRegionTX(double t, double x)
        {
            string regionNumber = "";
            // The upper bound 647.096 K is the same reducing temperature used by the
            // surface-tension formula; above it no two-phase state is accepted.
            bool isBetweenRegion1Region2And3 = t >= 273.15 && t <= Constants.Tc && x >= 0 && x <= 1;
            if (!isBetweenRegion1Region2And3)
            {
                return regionNumber;
            }
            
            regionNumber = "4";

            return regionNumber;
        }

        /// <summary>
        /// This method is used to determine to which region does a point that has h and s as input belongs
        /// </summary>
        /// <param name="h">Enthalpy. Unit: kJ/kg</param>
        /// <param name="s">Entropy. Unit: kJ/kgK</param>
        /// <returns>Region number. 1, 2a, 2b, 2c, 3, 3a, 3b or 4</returns>
        public static string GetRegionHS(double h, double s)
        {
            string regionNumber = "";

            bool isBetweenRegion1Region2And3 = h >= -0.041587373 && h <= 4500 && s >= -0.15455E-3 && s <= 12;
            if (!isBetweenRegion1Region2And3)
            {
                return regionNumber;
            }

            // starting to determinate the region
            if (s < 3.397782955)
            {
                double hl1 = B4.HL1(s);
                if (h >= hl1)
                {
                    regionNumber = "1";
                }
                else
                {
                    regionNumber = "4";
                }
            }
            else if (s >= 3.397782955 && s <= 3.77828134)
            {
                double hl1 = B4.HL1(s);
                // In this band region 1 lies between the saturated-liquid line (below) and the
                // region 1/3 boundary (above).
                double hl13 = B13.HL13a(s);
                if (h <= hl1)
                {
                    regionNumber = "4";
                }
                else if (h >= hl13)
                {
                    regionNumber = "3";
                }
                else
                {
                    regionNumber = "1";
                }
            }
            else if (s > 3.77828134 && s <= Constants.Sc)
            {
                double hl13 = B13.HL3a(s);
                if (h >= hl13)
                {
                    regionNumber = "3";
                }
                else
                {
                    regionNumber = "4";
                }
            }
            else if (s > Constants.Sc && s <= 5.048096828)
            {
                double hv23 = B23.HV2c3b(s);
                if (h >= hv23)
                {
                    regionNumber = "3b";
                }
                else
                {
                    regionNumber = "4";
                }
            }
            else if (s > 5.048096828 && s <= 5.260578707)
            {
                // In this narrow band the B23 temperature from h and s gives the boundary
                // pressure, which is compared with the region 2c pressure at the same h and s to
                // split 3b from 2c.
                double tb23 = B23.T23hs(h, s);
                double p2c = PHS2.CalcPHS2c(h, s);
                double pb23 = B23.P23(tb23);
                double hv23 = B23.HV2c3b(s);
                if (h >= hv23)
                {
                    if (p2c >= pb23)
                    {
                        regionNumber = "3b";
                    }
                    else
                    {
                        regionNumber = "2c";
                    }
                }
                else
                {
                    regionNumber = "4";
                }
            }
            else if (s > 5.260578707 && s <= 5.85)
            {
                double hv23 = B23.HV2c3b(s);
                if (h >= hv23)
                {
                    regionNumber = "2c";
                }
                else
                {
                    regionNumber = "4";
                }
            }
            else if (s > 5.85 && s <= 6.06970916)
            {
                double hv2 = B4.HV2ab(s);
                if (h >= hv2)
                {
                    regionNumber = "2b";
                }
                else
                {
                    regionNumber = "4";
                }
            }
            else if (s > 6.06970916 && s <= 9.155542769)
            {
                double hv2 = B4.HV2ab(s);
                // Above the saturated-vapour line, H2ab gives the enthalpy separating 2a (lower)
                // from 2b (higher).
                if (h <= hv2)
                {
                    regionNumber = "4";
                }
                else
                {
                    double h2ab2b = B2.H2ab(s);
                    if (h >= h2ab2b)
                    {
                        regionNumber = "2b";
                    }
                    else
                    {
                        regionNumber = "2a";
                    }
                }
            }
            else if (s > 9.155542769 && s <= 12)
            {
                double h2ab2b = B2.H2ab(s);
                if (h >= h2ab2b)
                {
                    regionNumber = "2b";
                }
                else
                {
                    regionNumber = "2a";
                }
            }

            // An entropy that passed the range check but fits no band still leaves the result
            // empty.
            return regionNumber;
        }
    }
}
