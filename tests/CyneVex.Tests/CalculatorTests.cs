/*
 * Drives the console app through StartTests.Run, whose screens are: 0 the terms, 1 the menu, and
 * from 2 on, screen k is the one after the (k-1)th command given here. Tap N on the menu opens
 * calculator N. "type N TEXT" feeds TEXT one character at a time and then unfocuses, so a bare
 * "type N" only focuses the field and leaves it.
 */
using Xunit;
using static CyneVex.Tests.StartTests;

namespace CyneVex.Tests
{
	// Each calculator through the start, as a user opens it from the menu after a first start.
	public class CalculatorTests
	{
		[Fact]
		public void SystemNoiseFigureClampsKeepsAFieldLeftUntypedAndResets ()
		{
			// 35 K moves the figure from 1.05 to 1.44 dB; 150 K is held to 100 K; tap 11 brings
			// the figure back to 1.05 dB.
			var screens = Run ("tap 1", "type 2 35", "type 2 150", "type 4", "tap 11");
			Assert.Contains ("System Noise Figure: 1.05 dB", screens [2]);
			Assert.Contains ("System Noise Figure: 1.44 dB", screens [3]);
			Assert.Contains ("[2] entry: 100 K", screens [4]);
			Assert.Contains ("System Noise Figure: 2.09 dB", screens [4]);
			Assert.Contains ("[4] entry: 1 dB", screens [5]);
			Assert.Contains ("System Noise Figure: 2.09 dB", screens [5]);
			Assert.Contains ("[4] entry: 1 dB", screens [6]);
			Assert.Contains ("System Noise Figure: 1.05 dB", screens [6]);
		}

		[Fact]
		public void AntennaAlignmentComputesAndClamps ()
		{
			// 19.2 east turns 196.06° into 175.15°; 95 is held to 90°; -5 shows as 5° WEST and
			// stays after back and reopening the page.
			var screens = Run ("tap 2", "type 5 19.2", "type 2 95", "type 2", "type 5 -5", "back", "tap 2");
			Assert.Contains ("[2] entry: 60°\n[3] entry: 15°", screens [2]);
			Assert.Contains ("[5] entry: 1° EAST", screens [2]);
			Assert.Contains ("196.06°", screens [2]);
			Assert.Contains ("20.9°", screens [2]);
			Assert.Contains ("7.95°", screens [2]);
			Assert.Contains ("[5] entry: 19.2° EAST", screens [3]);
			Assert.Contains ("175.15°", screens [3]);
			Assert.Contains ("[2] entry: 90°", screens [4]);
			Assert.Contains ("175.80°", screens [4]);
			Assert.Contains ("[2] entry: 90°", screens [5]);
			Assert.Contains ("175.80°", screens [5]);
			Assert.Contains ("[5] entry: 5° WEST", screens [6]);
			Assert.Contains ("[5] entry: 5° WEST", screens [8]);
		}

		[Fact]
		public void AntennaAlignmentTakesTheGpsPositionOnYes ()
		{
			// The host answers the alert when a line equals a button's text: No keeps 10°, and Yes
			// fills fields 2 and 3 from CYNEVEX_POSITION.
			var screens = RunAt ("59.33,18.07", "tap 2", "type 2 10", "tap 4", "No", "tap 4", "Yes");
			Assert.Contains ("!! Alert: Allow application to obtain your location? [Yes] [No]", screens [4]);
			Assert.Contains ("[2] entry: 10°", screens [5]);
			Assert.Contains ("[2] entry: 59.33°\n[3] entry: 18.07°", screens [7]);
			Assert.Contains ("199.64°", screens [7]);
			Assert.Contains ("21.07°", screens [7]);
			Assert.Contains ("9.87°", screens [7]);
			Assert.Contains ("39532 km", screens [7]);
		}

		[Fact]
		public void NoiseFigureAndTemperatureConvert ()
		{
			// 290 × (10^0.3 − 1) ≈ 288.63 K; 10 × log10(1 + 75/290) ≈ 0.999, which is expected on
			// screen as 0.99 dB.
			var screens = Run ("tap 3", "type 2 3", "type 3 75", "type 3");
			Assert.Contains ("[3] entry: 288.63 K", screens [3]);
			Assert.Contains ("[2] entry: 0.99 dB", screens [4]);
			Assert.Contains ("[2] entry: 0.99 dB\nNoise Temperature\n[3] entry: 75 K", screens [5]);
		}

		[Fact]
		public void AntennaGainComputesAndClamps ()
		{
			var screens = Run ("tap 4", "type 2 1.2", "type 4 45");
			Assert.Contains ("39.7 dB", screens [2]);
			Assert.Contains ("41.3 dB", screens [3]);
			Assert.Contains ("[4] entry: 30 GHz", screens [4]);
		}

		[Fact]
		public void CarrierToNoiseTakesRainAndTheOtherPages ()
		{
			// Picker index 3 drops C/N to -5.4 dB and index 0 restores 8.9; screen 10 then shows
			// values from the pages opened since.
			var screens = Run ("tap 5", "pick 7 3", "pick 7 0", "back", "tap 1", "back", "tap 2", "back", "tap 5");
			Assert.Contains ("Carrier To Noise\n8.9 dB", screens [2]);
			Assert.Contains ("Carrier To Noise\n-5.4 dB", screens [3]);
			Assert.Contains ("Carrier To Noise\n8.9 dB", screens [4]);
			Assert.Contains ("[5] entry: 1.05 dB", screens [10]);
			Assert.Contains ("20.90°", screens [10]);
			Assert.Contains ("39549 km", screens [10]);
		}

		[Fact]
		public void GtTakesTheOtherPagesAndClamps ()
		{
			// G/T uses values from the gain and noise pages opened before it; 12 is held to 10 dB.
			var screens = Run ("tap 4", "back", "tap 1", "back", "tap 6", "type 2 12");
			Assert.Contains ("G/T:   20.73 dB/K", screens [6]);
			Assert.Contains ("[2] entry: 10 dB", screens [7]);
		}

		[Fact]
		public void ALetterTypedAfterADigitIsRefused ()
		{
			// The host types 6, then a, and the a is refused.
			var screens = Run ("tap 1", "type 5 6a");
			Assert.Contains ("[5] entry: 6 dB", screens [3]);
			Assert.Contains ("System Noise Figure: 20.23 dB", screens [3]);
		}

		[Fact]
		public void ARefusedKeystrokeKeepsTheValueShown ()
		{
			// The last 5 is refused, leaving 0.75.
			var screens = Run ("tap 1", "type 4 0.755");
			Assert.Contains ("[4] entry: 0.75 dB", screens [3]);
			Assert.Contains ("System Noise Figure: 0.80 dB", screens [3]);
		}

		[Fact]
		public void CarrierToNoiseRecomputesAfterAClamp ()
		{
			// Each clamp, 80 to 70 dBW, 150 to 100 dB and 0 to 0.1 dB, gives a new C/N; a bare
			// type changes nothing.
			var screens = Run ("tap 5", "type 2 80", "type 2", "type 5 150", "type 5 0", "type 5");
			Assert.Contains ("[2] entry: 70 dBW", screens [3]);
			Assert.Contains ("Carrier To Noise\n38.9 dB", screens [3]);
			Assert.Contains ("[2] entry: 70 dBW", screens [4]);
			Assert.Contains ("Carrier To Noise\n38.9 dB", screens [4]);
			// The clamped noise figure is the one used.
			Assert.Contains ("[5] entry: 100 dB", screens [5]);
			Assert.Contains ("Carrier To Noise\n-67.1 dB", screens [5]);
			Assert.Contains ("[5] entry: 0.1 dB", screens [6]);
			Assert.Contains ("Carrier To Noise\n49.4 dB", screens [6]);
			Assert.Equal (screens [6], screens [7]);
		}
	}
}
