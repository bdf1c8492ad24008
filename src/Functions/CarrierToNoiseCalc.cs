using System;

namespace CyneVex.Functions
{
	/// <summary>
	/// calculate reads attenuation, so calcAttenuation must run first for the rain loss to count.
	/// </summary>
	class CarrierToNoiseCalc
	{
		public double eirp { get; set;}
		public double dishdiameter { get; set; }
		public double antennaefficiency { get; set; }
		public double antennanoisetemp { get; set; }
		public double systemnoisefigure { get; set; }
		public double bandwith { get; set; }
		public double carriertonoise { get; set; }
		public double distancetosat { get; set; }
		public double attenuation { get; set; }
		public double elevation { get; set; }

		public void calculate ()
		{
			//Assigning a default satellite distance if user hasn't performed alignment
			if (App.GlobalParameters.satdistance == 0){
				distancetosat = 39650;

			} else {
				distancetosat = App.GlobalParameters.satdistance;
			}

			//Proceed with calculations;

			double attenuationtrunc = Math.Truncate(attenuation);

			////Step 1. Convert Satellite eirp to flux
			//e.g. Eb/N = ([ Ps ] / [ 4 pi D**2]) / 10**6
			// where Ps = Satellite eirp

			double flux = (Math.Pow(10,(eirp /10)) /(4 * 3.14 * (Math.Pow(distancetosat,2)))/(Math.Pow(10,6)));

			////Step 2. Earth Station Equivalent Signal Captuure area
			//e.g. Ac = 7.85 *10**-5 * 20**2;

			double signalcapture = 7.85 * (Math.Pow(10,-5)) * Math.Pow((dishdiameter * 100), 2);

			//Step 3. Received carrier power at the earth station
			//e.g. Pc = Flux * Ac * (eta/100)
			// where eta = Antenna Efficiency

			double receice = flux * signalcapture * (antennaefficiency / 100);

			//Step 4. Earth Station System Noise Temperature

			double k = 290 * (Math.Pow(10,((systemnoisefigure / 100) + (attenuationtrunc / 10))) -1);

			//Step 5. Target Carrier Noise Density Ratio

			double contrnoiderrati = 1.38 * (Math.Pow(10,-23)) * k *((bandwith * Math.Pow(10,6)));

			// Math.Log is the natural log; dividing by 2.3 brings it close to log10, so after the
			// /10 below the result is about 10·log10 of the ratio in dB.
			double carriertonoisedb = (10 * Math.Log((receice / contrnoiderrati))) / 2.3 * 10;

			carriertonoise = carriertonoisedb / 10;
		}

		/// <summary>
		/// Index 0 gives zero attenuation; 1 to 3 pick 5, 10 or 50 percent. Index 4 or any other
		/// value leaves percentage at 0, so attenuation also ends at 0.
		/// </summary>
		public void calcAttenuation (int percentindex){

			int percentage = 0;
			double atvoldb = 0;
			double thiselevation = App.GlobalParameters.elevation;

			// An unset elevation falls back to 20.75 degrees for both the property and the local
			// value.
			if (thiselevation == 0){
				elevation = 20.75;
				thiselevation = 20.75;
			}

			switch (percentindex){
				case 0:
					attenuation = 0;
					break;
				case 1:
					percentage = 5;
					break;
				case 2:
					percentage = 10;
					break;
				case 3:
					percentage = 50;
					break;
				case 4:
					break;
			}

			// 5 % gives 0.11, 10 % gives 0.24 and 50 % gives 2.
			double attenuationvol = 0.02 * percentage + 0.0004 * (Math.Pow(percentage,2));

			// Each percentage has its own cubic in (90 − elevation); at 90 degrees elevation they
			// reduce to 4, 3.8 and 2.8.
			switch (percentage){
			case 5:
				atvoldb = 4 - 0.0016 * (Math.Pow((90 - thiselevation),2)) + (4.150 * 0.00001) * Math.Pow((90 - thiselevation),3);
				break;
			case 10:
				atvoldb = 3.8 - (8.4 * 0.0001) * (Math.Pow((90 - thiselevation),2)) + (2.66 * 0.00001) * Math.Pow((90 - thiselevation),3);
				break;
			case 50:
				atvoldb = 2.8 + (9.70 * 0.00001) * (Math.Pow((90 - thiselevation),2)) + (3.5 * 0.000001) * Math.Pow((90 - thiselevation),3);
				break;
			}
			// 10 % at 90 degrees elevation gives 3.8 × 0.24 = 0.912.
			attenuation = atvoldb * attenuationvol;
		}
	}
}
