/*
 * Evaluates two polynomial fits of s. Each sums ni[i]·z1^I[i]·z2^J[i] over its own coefficient
 * table, where z1 and z2 are s/3.8 shifted by two offsets, and then multiplies the sum by 1700.
 * The methods share no state and can be called in any order.
 */
using System;

namespace ZalneRio.IAWPS.Boundaries
{
	public static class B13
	{
		public static double HL13a(double s)
		{
			double[] ni = {
				0.913965547600543,
				-0.430944856041991E-4,
				0.603235694765419E2,
				0.117518273082168E-17,
				0.220000904781292,
				-0.690815545851641E2
			};

			double[] I = { 0, 1, 1, 3, 5, 6 };
			double[] J = { 0, -2, 2, -12, -4, -3 };
			double h;
			int i;
			double z1, z2;

			h = 0;
			// J holds negative exponents, so the sum becomes infinite near z2 = 0, that is at s =
			// 0.864·3.8 = 3.2832, where Math.Pow(0, -2) returns positive infinity.
			z1 = s / 3.8 - 0.884;
			z2 = s / 3.8 - 0.864;
			
			for(i = 0; i < 6; i++)
			{
				h += ni[i] * Math.Pow(z1, I[i]) * Math.Pow(z2, J[i]);
			}
			
			h = 1700 * h;

			return h;
		}

		public static double HL3a(double s)
		{
			double[] ni = {
				 0.822673364673336,
				 0.181977213534479,
				-.112000260313624e-1,
				-.746778287048033e-3,
				-.179046263257380,
				 0.424220110836662e-1,
				-.341355823438768,
				-.209881740853565e+1,
				-.822477343323596e+1,
				-.499684082076008e+1,
				 0.191413958471069,
				 0.581062241093136e-1,
				-.165505498701029e+4,
				 0.158870443421194e+4,
				-.850623535172818e+2,
				-.317714386511207e+5,
				-.945890406632871e+5,
				-.139273847088690e-5,
				 0.631052532240978e+0
			};

			double[] I = {
						0,
						0,
						0,
						0,
						2,
						3,
						4,
						4,
						5,
						5,
						6,
						7,
						7,
						7,
						10,
						10,
						10,
						32,
						32
			};

			double[] J = {
						1,
						4,
						10,
						16,
						1,
						36,
						3,
						16,
						20,
						36,
						4,
						2,
						28,
						32,
						14,
						32,
						36,
						0,
						6
			};

			double h;
			int i;
			double z1, z2;

			h = 0;
			// Example: s = 3.8 gives z1 = -0.09 and z2 ≈ 1.0000366. Every exponent here is
			// non-negative, so the result stays finite for finite s.
			z1 = s / 3.8 - 1.09;
			z2 = s / 3.8 + 0.366e-4;

			for (i = 0; i < 19; i++)
			{
				h += ni[i] * Math.Pow(z1, I[i]) * Math.Pow(z2, J[i]);
			}

			h *= 1700;
			return h;
		}
	}
}
