/*
 * Computes antenna gain in dB from dish diameter, efficiency in percent and frequency, truncates
 * it to one decimal, and publishes it to App.AGC.
 */
using System;
using CyneVex.Functions;

namespace CyneVex.Functions
{
	class AgcCalc
	{
		
		public double dishdiameter { get; set; }
		public double efficiency { get; set; }
		public double frequency { get; set; }
		public double antennagain { get; set; }

		public void calculate() 
		{
			// 100·ln(x)/ln(10)/10 equals 10·log10(x); e.g. diameter 1, frequency 12, efficiency 60
			// gives (π·10·12/3)²·0.6 ≈ 9475, which is ≈ 39.77 dB.
			double angainDB = 100 * Math.Log (Math.Pow((Math.PI * (dishdiameter *10) * frequency / 3),2) * efficiency / 100) / Math.Log (10) / 10;

			// Truncates toward zero to one decimal, so 39.77 becomes 39.7.
			antennagain = Math.Truncate (angainDB * 10) / 10;

			App.AGC.antennagain = antennagain;

		}
	}
}
