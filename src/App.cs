/*
 * Builds the application object, which shows MainPage at startup, and holds groups of static
 * fields with default values for settings and calculations. Because the nested classes are static,
 * any code can read and change them without an App instance, and changes last for the life of the
 * process.
 */
using System;
using Xamarin.Forms;

namespace CyneVex
{
	public class App : Application
	{


		public double rainatt = new double();
		public static int ScreenWidth;
		public static int ScreenHeight;

		public App ()
		{
			// Sets the root page once; MainPage's constructor builds the menu and the first detail
			// page.
			MainPage = new MainPage ();
		}
		public static class GlobalParameters
		{
			public static double satdistance = new double ();
			public static double elevation = new double ();
			public static double snf = new double ();
			/// <summary>
			/// Starts empty; MainPage compares it with the stored AcceptedTerms value, and
			/// MasterPage shows it in the menu's version label.
			/// </summary>
			public static string Version = "";
			public static int Version2 = new int ();
			public static string Style = "@style/Theme.Splash";
			public static bool permission = false;

		}

		public static class SNF
		{
			public static double antennanoisetemp = new double ();
			public static double feedlosses = new double ();
			public static double lnbnoisefigure = 1.0;
			public static double gainlnb = 45.0;
			public static double cableloss = 10.0;
			public static double ifamplifiernoisefig = 10.0;
			public static double ifamplifiergain = 15.0;
			public static double cablelossB = 15.0;
			public static double recievernoisefigure = 15.0;

		}
		public static class AntAlign
		{
			/// <summary>
			/// Nullable, so these start as null rather than zero until they are assigned.
			/// </summary>
			public static double? lat;
			public static double? lng;
			public static double? satpos;

		}
		public static class CN
		{
			public static double eirp = 40.00;
			public static int index = new int ();
			public static double bandwith = 30.00;
		}
		public static class NF
		{
			public static double noisefigure;
			public static double noisetemp;
		}
		public static class AGC
		{
			public static double dishdiameter = 1.0;
			/// <summary>
			/// The float literal 60f converts to the double 60.0 with no loss.
			/// </summary>
			public static double efficiency = 60f;
			public static double frequency = 12.0;
			public static double antennagain = new double ();

		}
		protected override void OnStart ()
		{
			// Handle when your app starts
		}

		protected override void OnSleep ()
		{
			// Handle when your app sleeps
		}

		protected override void OnResume ()
		{
			// Handle when your app resumes
		}
	}
}
