/*
 * Computes a value from either h or s through two separate polynomial fits of the same shape. Each
 * sums ni[i]·z1^I[i]·z2^J[i], with z1 and z2 being the scaled input shifted by two offsets, and
 * multiplies the sum by 22. The tables hold 14 and 10 terms, which match the loop bounds.
 */
using System;

namespace ZalneRio.IAWPS.Boundaries
{
	class B34
	{
		public static double P34SatH(double h)
		{
			double[] ni = { 
				0.600073641753024,
				-.936203654849857e1,
				0.246590798594147e2,
				-.107014222858224e3,
				-.915821315805768e14,
				-.862332011700662e4,
				-.235837344740032e2,
				0.252304969384128e18,
				-.389718771997719e19,
				-.333775713645295e23,
				0.356499469636328e11,
				-.148547544720641e27,
				0.330611514838798e19,
				0.813641294467829e38
			};

			double[] I = {
							  0,
							  1,
							  1,
							  1,
							  1,
							  5,
							  7,
							  8,
							  14,
							  20,
							  22,
							  24,
							  28,
							  36
			};

			double[] J = {
							  0,
							  1,
							  3,
							  4,
							  36,
							  3,
							  0,
							  24,
							  16,
							  16,
							  3,
							  18,
							  8,
							  24
			};
						  
			double sp;
			int i;
			double z1, z2;

			sp = 0;
			// Every exponent is non-negative and Math.Pow(0, 0) returns 1, so the constant first
			// term survives even when z1 or z2 is zero. For example, h = 1580.8 gives z2 = 0.
			z1 = h / 2600 - 1.02;
			z2 = h / 2600 - 0.608;

			for (i = 0; i < 14; i++)
			{
				sp += ni[i] * Math.Pow(z1, I[i]) * Math.Pow(z2, J[i]);
			}

			sp = 22 * sp;
			return sp;
		}

		public static double P34SatS(double s)
		{
			double[] ni = { 
				0.639767553612785,
				-.129727445396014e2,
				-.224595125848392e16,
				0.17746674180185e7,
				0.717079349571538e10,
				-.378829107169011e18,
				-.955586736431328e35,
				0.187269814676188e24,
				0.119254746466473e12,
    			0.110649277244882e37
			};

			double[] I = {
				 0,
				 1,
				 1,
				 4,
				 12,
				 12,
				 16,
				 24,
				 28,
				 32
			};

			double[] J = {
				 0,
				 1,
				 32,
				 7,
				 4,
				 14,
				 36,
				 10,
				 0,
				 18
			};
			
			double sp;
			int i;
			double z1, z2;

			sp = 0;
			// Example: s = 5.2 gives z1 = -0.03 and z2 = 0.301.
			z1 = s / 5.2 - 1.03;
			z2 = s / 5.2 - 0.699;

			for (i = 0; i < 10; i++)
			{
				sp += ni[i] * Math.Pow(z1, I[i]) * Math.Pow(z2, J[i]);
			}

			sp = 22 * sp;
			return sp;
		}
	}
}
