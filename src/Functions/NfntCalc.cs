using System;

namespace CyneVex.Functions
{
	class NfntCalc
	{
		public double noisetemp { get; set; }
		public double noisefigure { get; set; }

		public double calcNoiseTemp(double noisefigure)
		{
			double resultnoisetemp = 290 * (Math.Pow(10,noisefigure/100)-1);

			noisetemp = Convert.ToDouble(resultnoisetemp);
			double resultnoisetempdouble = Convert.ToDouble(resultnoisetemp);
			return resultnoisetempdouble;
		}

		public double calcNoiseFigure(double noisetemp)
		{
			double resultnoisefig = 1000 * Math.Log10(noisetemp / 290 + 1) / 100;

			noisefigure = Math.Truncate (resultnoisefig*100)/100;
			double resultnoisefigdouble = Math.Truncate (resultnoisefig*100)/100;
			return resultnoisefigdouble;
		}
	}
}
