/*
 * Computes a receive chain's overall noise figure in dB from the antenna temperature and the dB
 * losses, gains and noise figures of the feed, LNB, cables, IF amplifier and receiver. Each stage
 * becomes an equivalent noise temperature, and each stage after the LNB is divided by the linear
 * gain of the stages ahead of it. The sum is converted back to dB against 290 K, rounded to three
 * decimals and published to App.GlobalParameters.snf.
 */
using System;

namespace CyneVex.Functions
{
	class SnfCalc
	{
		public double antennanoisetemp { get; set; }
		public double feedlosses { get; set; }
		public double LNBnoisefigure { get; set; }
		public double LNBgain { get; set; }
		public double cableloss { get; set; }
		public double IFampnoisefigure { get; set; }
		public double IFampgain { get; set; }
		public double cablelossB { get; set; }
		public double recnoisefig { get; set; }
		public double systemnoisefigure { get; set; }

		public void calculate()
		{
			double Te = antennanoisetemp;
			// Losses are passed negated, so Noise returns (10^(L/10) − 1)·290, e.g. a 1 dB loss
			// gives ≈ 75.1 K.
			double Tfeeder = Noise (feedlosses * -1);
			// Noise figures go dB → linear factor → temperature, e.g. 3 dB gives ≈ 1.995, which
			// gives ≈ 288.6 K.
			double Tlnblisted = FigureToNoise (ConvertVal(LNBnoisefigure));
			double Tif = Noise (cableloss * -1);
			double Tampinput = FigureToNoise (ConvertVal(IFampnoisefigure));
			double Tifclosses = Noise (cablelossB * -1);
			double Trec = FigureToNoise (ConvertVal(recnoisefig));

			double lossfactor = Math.Pow (10, (feedlosses / -10));
			double lnbgainfactor = Math.Pow (10, (LNBgain / 10));
			double cablelossfactor = Math.Pow (10, (cableloss / -10));
			double ifamplinefactor = Math.Pow (10, (IFampgain / 10));
			double cablelossBfactor = Math.Pow (10, (cablelossB / -10));

			// Antenna and feeder temperatures are scaled by the feed loss factor, and the LNB term
			// is added unscaled. Tif is divided by the LNB gain only, and each later term by the
			// product of all gains and loss factors before it.
			double Te1 = (Te * lossfactor) + (Tfeeder * lossfactor) + Tlnblisted + (Tif / lnbgainfactor) + ((Tampinput / (lnbgainfactor * cablelossfactor)) + (Tifclosses / (lnbgainfactor * cablelossfactor * ifamplinefactor)) + (Trec / (lnbgainfactor * cablelossfactor * ifamplinefactor * cablelossBfactor)));

			// Converts back to dB against 290 K, e.g. Te1 = 290 gives 10·log10(2) ≈ 3.010.
			double noisefigurelog = 10 * Math.Log10((Te1 / 290) + 1);

			noisefigurelog = Math.Round (noisefigurelog,3);

			systemnoisefigure = noisefigurelog;

			App.GlobalParameters.snf = systemnoisefigure;

		}

		public double FigureToNoise(double val)
		{
			return ((val-1)*290);
		}

		public double Noise(double val)
		{
			double valratio = Math.Pow (10, (val / 10));
			return ((1-valratio) / valratio*290);
		}

		public double ConvertVal(double val)
		{
			return (Math.Pow (10, (val / 10)));
		}
	}
}
