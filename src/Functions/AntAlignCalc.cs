/*
 * Computes dish azimuth, elevation and polarization angles, plus slant distance, for a satellite
 * at orbital longitude satpos, seen from a site's longitude and latitude in degrees. DoCalc runs
 * calculate on a thread-pool task. Results land in this instance's properties, and elevation and
 * satdistance are also written to App.GlobalParameters, where CarrierToNoiseCalc reads them.
 */
using System;
using System.Threading.Tasks;

namespace CyneVex.Functions
{
	class AntAlignCalc
	{ 
		
		public double longitude { get; set; }
		public double latitude { get; set; }
		public double satpos { get; set; }
		public double elevation { get; set; }
		public double azimuth { get; set; }
		public double polarizaton { get; set; }
		public double satdistance { get; set; }

		public async Task DoCalc(){

			await Task.Run (() => calculate ());

		}


		public void calculate ()
		{

			// A zero latitude would make Sin(thetaS) and Tan(thetaS) zero in the azimuth and
			// polarization divisions, so the latitude property itself is overwritten with a tiny
			// value.
			if (latitude == 0) {
				latitude = 0.00001;
			}

			double phiL = longitude * Math.PI / 180;
			double thetaS = latitude * Math.PI / 180;
			double phiS = satpos * Math.PI / 180;

			double this_z2 = Math.Cos (phiL - phiS) * Math.Cos (thetaS);
			// With ratio = −z/√(1−z²), Atan(ratio)+π/2 equals acos(z), the central angle between
			// the site and the point below the satellite.
			double ratio = - this_z2 / Math.Sqrt (-this_z2 * this_z2 + 1);

			double angle0 = Math.Atan(ratio) + (Math.PI / 2);
			double angleA = Math.Atan (Math.Sin (angle0) / (6.6166 - Math.Cos (angle0)));

			//AZIMUTH ANGLE
			double azimuthangle = 180 + ((Math.Atan(Math.Tan(phiL - phiS) / Math.Sin(thetaS)) * (180 * 100) / Math.PI)/100);
			double polaraztemp = 10 * Math.Atan (Math.Sin (phiL - phiS) / Math.Tan (thetaS)) * 180 / Math.PI / 10;

			//ELEVATION ANGLE
			double elevationangle = (Math.PI / 2 - angleA - angle0) * ((180 * 100) / Math.PI) / 100  ;

			double distanceSat = 35786 * Math.Sqrt (1 + 0.43 * (1 - Math.Cos (angle0))) / 10 * 10;

			//Assigning global variables
			azimuth = Math.Truncate(azimuthangle * 100)/100;
			// For southern latitudes the azimuth has 180 subtracted, e.g. 183.45 becomes 3.45.
			if (latitude < 0){
				azimuth = azimuth - 180;
			}
			polarizaton = Math.Truncate(polaraztemp * 100)/100;
			elevation = Math.Truncate(elevationangle * 100)/100;

			App.GlobalParameters.elevation = elevation;

			satdistance = distanceSat;

			App.GlobalParameters.satdistance = satdistance;
		}
	}
}
