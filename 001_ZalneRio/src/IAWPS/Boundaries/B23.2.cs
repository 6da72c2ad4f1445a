using System;

namespace ZalneRio.IAWPS.Boundaries
{
    /// <summary>
    /// Boundary between region 2 and region 3, written both as p(T) and as its inverse T(p).
    /// </summary>
    class B23
    {
        public static Double P23(Double t)
        {
            // Quadratic p = n0 + n1*T + n2*T^2, with p in MPa and T in K.
            Double[] n = { 0.34805185628969E+3, -0.11671859879975E+1, 0.10192970039326E-2 };
            Double[] I = { 0, 1, 2 };
            Double z = 0;

            for (int i = 0; i < 3; i++)
            {
                z += n[i] * Math.Pow(t, I[i]);
            }
            return z;

        }

        /// <summary>
        ///   returns temperature from the boundary equation p(in MPa)= n1 + n2*T + n3*T*T;  T(K) 
        /// </summary>
        public static Double T23(Double p)
        {
            Double n1 = 348.051856289690;
            Double n2 = -1.15677215926305;
            Double n3 = 0.00101921831703;


            // Solves n3*T^2 + n2*T + n1 = p for T and keeps the smaller root, which is the one on
            // the physical branch.
            Double p1 = -n2 / (2 * n3);
            Double p2 = (p - n1) / n3;
            // A negative discriminant gives NaN from Math.Sqrt rather than an exception.
            Double p3 = Math.Sqrt(p1 * p1 - p2);
            Double t_ab = p1 - p3;

            return t_ab;
        }
    }
}
