/*
 * Converts between noise figure and noise temperature relative to 290 K, storing each result on
 * the instance as well as returning it.
 */
using System;

namespace CyneVex.Functions
{
	class NfntCalc
	{
		public double noisetemp { get; set; }
		public double noisefigure { get; set; }

		public double calcNoiseTemp(double noisefigure)
		{
			// The input is divided by 100, not 10, so e.g. 60 gives 290·(10^0.6 − 1) ≈ 864.5.
			double resultnoisetemp = 290 * (Math.Pow(10,noisefigure/100)-1);

			noisetemp = resultnoisetemp;
			return resultnoisetemp;
		}

		public double calcNoiseFigure(double noisetemp)
		{
			// 1000·log10(...)/100 equals 10·log10(T/290 + 1), then truncated to two decimals, e.g.
			// 290 K gives 3.0103, which becomes 3.01.
			double resultnoisefig = 1000 * Math.Log10(noisetemp / 290 + 1) / 100;

			noisefigure = Math.Truncate (resultnoisefig*100)/100;
			return noisefigure;
		}
	}
}
