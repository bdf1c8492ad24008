using System;
using CyneVex.Functions;

namespace CyneVex.Functions
{
	class GtCalc
	{
		public double snf{ get; set; }
		public double ag{ get; set; }
		public double gt{ get; set; }


		public void calculate()
		{
			//Step 1. convert g/t  to dB
			//In db
			//[gt] = 10*log10 (10 [Ag/10] / [290 * (10**[Snf/10] -1)])
			//need to pass ant gain in db

			double gtdB = 100 * Math.Log10(Math.Pow(10,(ag / 100))/(290 * (Math.Pow(10,(snf / 100))-1))) / 10;

			//G/T = [Gant/dB - 10* log10 (290*(S/N - 1)] dB

			gt = gtdB;
		}
	}
}
