/*
 * Holds four independent closed-form fits. HV2c3b and T23hs each sum a coefficient table against
 * powers of two scaled, shifted inputs. P23 is a quadratic in t and T23 is its inverse, solved
 * with a square root. Both read the same five-element table: P23 takes n[0..2], and T23 takes
 * n[3], n[4] and n[2]. No state is shared between calls.
 */
using System;

namespace ZalneRio.IAWPS.Boundaries
{
	class B23
	{
		public static double HV2c3b(double s) {
			double[] ni = {
    1.04351280732770,
   -.227807912708513e1,
    0.180535256723205e1,
    0.420440834792042e0,
   -.105721244834660e6,
    0.436911607493884e25,
   -.328032702839753e12,
   -.678686760804270e16,
    0.743957464645363e4,
   -.356896445355760e20,
    0.167590585186800e32,
   -.355028625419105e38,
    0.396611982166538e12,
   -.414716268484468e41,
    0.359080103867382e19,
   -.116994334852000e41
			};

			double[] I = {
				 0,
				 0,
				 0,
				 1,
				 1,
				 5,
				 6,
				 7,
				 8,
				 8,
				 12,
				 16,
				 22,
				 22,
				 24,
				 36
			};

			double[] J = {
				 0,
				 3,
				 4,
				 0,
				 12,
				 36,
				 12,
				 16,
				 2,
				 20,
				 32,
				 36,
				 2,
				 32,
				 7,
				 20
			};

			double h;
			int i;
			double z1, z2;

			h = 0;
			z1 = s / 5.9 - 1.02;
			z2 = s / 5.9 - 0.726;
			
			for (i = 0; i < 16; i++)
			{
				h += ni[i]*Math.Pow(z1, I[i])*Math.Pow(z2, J[i]);
			}

			// The sum is raised to the fourth power before it is scaled by 2800. The result is
			// therefore never negative, and sums that differ only in sign give the same value.
			h = 0.28e4 * Math.Pow(h, 4);
			return h;
		}

		public static double P23(double t)
		{
			double[] n = { 
				0.348051856289690e3,
				-.116718598799750E1,
				0.101929700393260E-2,
				0.572544598627460E3,
				0.139188397788700E2 
			};
			
			double p;
			
			p = n[0] + n[1] * t + n[2] * t * t;
			return p;
		}

		public static double T23(double p)
		{
			double[] n = { 
				0.348051856289690e3,
				-.116718598799750E1,
				0.101929700393260E-2,
				0.572544598627460E3,
				0.139188397788700E2
			};

			double th;

			// Inverts P23. For p = n[4] the root is zero and the result is n[3]. For p below n[4]
			// the ratio is negative, because n[2] is positive, and Math.Sqrt returns NaN.
			th = n[3] + Math.Sqrt((p - n[4]) / n[2]);
			return th;
		}

		public static double T23hs(double h, double s)
		{
			double[] ni = {
				   0.629096260829810e-3,
				  -.823453502583165e-3,
				   0.515446951519474e-7,
				  -.117565945784945e1,
				   0.348519684726192e1,
				  -.507837382408313e-11,
				  -.284637670005480e1,
				  -.236092263939673e1,
				   0.601492324973779e1,
				   0.148039650824546e1,
				   0.360075182221907e-3,
				  -.126700045009952e-1,
				  -.122184332521413e7,
				   0.149276502463270e0,
				   0.698733471798484e0,
				  -.252207040114321e-1,
				   0.147151930985213E-1,
				  -.108618917681849E1,
				  -.936875039816322E-3,
				   0.819877897570217E2,
				  -.182041861521835E3,
				   0.261907376402688E-5,
				  -.291626417025961E5,
				   0.140660774926165E-4,
				   0.783237062349385E7
			};

			double[] I = {
				 -12,
				 -10,
				 -8,
				 -4,
				 -3,
				 -2,
				 -2,
				 -2,
				 -2,
				 0,
				 1,
				 1,
				 1,
				 3,
				 3,
				 5,
				 6,
				 6,
				 8,
				 8,
				 8,
				 12,
				 12,
				 14,
				 14
			};

			double[] J = {
				  10,
				  8,
				  3,
				  4,
				  3,
				 -6,
				  2,
				  3,
				  4,
				  0,
				 -3,
				 -2,
				  10,
				 -2,
				 -1,
				 -5,
				 -6,
				 -3,
				 -8,
				 -2,
				 -1,
				 -12,
				 -1,
				-12,
				 1
			};

			double th;
			int i;
			double z1, z2;

			th = 0;
			z1 = h / 3000 - 0.727;
			z2 = s / 5.3 - 0.864;

			for (i = 0; i < 25; i++)
			{
				th += ni[i] * Math.Pow(z1, I[i]) * Math.Pow(z2, J[i]);
			}

			return th * 900;
		}
	}
}
