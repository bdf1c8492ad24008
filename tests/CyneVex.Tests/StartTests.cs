/*
 * Runs the built console app as a child process, with commands in on standard input and screens
 * out of standard output, to check the terms flow, the menu and the tooltips. Each run gets a
 * fresh temporary folder as XDG_DATA_HOME, which holds what the app stores, so a folder can be
 * reused for a second start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CyneVex;
using CyneVex.Tooltip;
using Xamarin.Forms;
using Xunit;

namespace CyneVex.Tests
{
	public class StartTests
	{
		// Runs the start as a user does, in a Properties folder of its own: one command a line in,
		// the screens out, one screen a command with the first screen at index 0.
		internal static string[] Start (string folder, params string[] commands) => Start (null, folder, commands);

		static string[] Start (string position, string folder, string[] commands)
		{
			var start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "CyneVex.Console.dll")) {
				RedirectStandardInput = true, RedirectStandardOutput = true
			};
			start.Environment ["XDG_DATA_HOME"] = folder;
			// This way a position set in the runner's own environment never reaches a run that
			// asks for none.
			start.Environment.Remove ("CYNEVEX_POSITION");
			if (position != null)
				start.Environment ["CYNEVEX_POSITION"] = position;
			using var program = Process.Start (start);
			program.StandardInput.Write (string.Join ("\n", commands) + "\n");
			// Closing input makes ReadLine return null after the last command, which ends the
			// app's loop.
			program.StandardInput.Close ();
			var output = program.StandardOutput.ReadToEnd ();
			program.WaitForExit ();
			Assert.Equal (0, program.ExitCode);
			// RemoveEmptyEntries drops the piece before the first "== ". A line printed by a
			// command lands at the end of the screen before it.
			return output.Split ("== ", StringSplitOptions.RemoveEmptyEntries);
		}

		internal static string NewFolder () => Directory.CreateTempSubdirectory ("cynevex").FullName;

		// Accepts the terms on a first start, then runs the commands.
		internal static string[] Run (params string[] commands) => RunAt (null, commands);

		// The same, with the GPS stand-in at a position.
		internal static string[] RunAt (string position, params string[] commands) =>
			Start (position, NewFolder (), new [] { "tap 1" }.Concat (commands).ToArray ());

		[Fact]
		public async Task NewAppShowsTheMenuOverLaunchPageWithTheTermsOnTopAndSnfOnATablet ()
		{
			// With a fresh folder, the App built here has no stored acceptance and puts the eula
			// on top.
			Environment.SetEnvironmentVariable ("XDG_DATA_HOME", NewFolder ());
			var main = (MainPage)new App ().MainPage;
			Assert.True (main.IsPresented);
			Assert.Equal (8, ((MasterPage)main.Master).publicitems.ItemsSource.Cast<object> ().Count ());
			Assert.Equal ("LaunchPage", ((NavigationPage)main.Detail).CurrentPage.GetType ().Name);
			Assert.IsType<eula> (await main.Navigation.PopModalAsync ());

			// Device.Idiom is static, hence the reset in finally.
			Device.Idiom = TargetIdiom.Tablet;
			try {
				main = (MainPage)new App ().MainPage;
				Assert.Equal ("SnfPage", ((NavigationPage)main.Detail).CurrentPage.GetType ().Name);
				await main.Navigation.PopModalAsync ();
			} finally {
				Device.Idiom = TargetIdiom.Phone;
			}
		}

		[Fact]
		public void TermsShowOnAFirstStartAndAcceptStoresThem ()
		{
			var folder = NewFolder ();
			// Tap 1 accepts the terms; the menu then shows 8 items and Version 1.0.
			var first = Start (folder, "tap 1");
			Assert.StartsWith ("Terms and conditions", first [0]);
			Assert.StartsWith ("CyneVex", first [1]);
			Assert.Contains ("[8] item: Contact us", first [1]);
			Assert.Contains ("Version 1.0", first [1]);

			Assert.StartsWith ("CyneVex", Start (folder) [0]);
		}

		[Fact]
		public void BackOnTheTermsEndsTheAppAndStoresNothing ()
		{
			var folder = NewFolder ();
			// Back on the terms stops the host before tap 1 is read, and nothing is stored.
			Assert.Single (Start (folder, "back", "tap 1"));
			Assert.StartsWith ("Terms and conditions", Start (folder) [0]);
		}

		[Fact]
		public void TermsShowAgainForANewVersion ()
		{
			var folder = NewFolder ();
			Directory.CreateDirectory (Path.Combine (folder, "CyneVex.Console"));
			// This stores an acceptance for 0.9, not the 1.0 the app now reports.
			File.WriteAllText (Path.Combine (folder, "CyneVex.Console", "Properties"), "AcceptedTerms\t0.9\n");
			Assert.StartsWith ("Terms and conditions", Start (folder) [0]);
		}

		[Fact]
		public void MenuOpensPagesAndAddresses ()
		{
			// Open lines land one screen early: tap 7 in screen 3, tap 9 in 4, and both tap 8 in 5
			// and 6.
			var screens = Run ("tap 4", "back", "tap 7", "tap 9", "tap 8", "tap 8", "tap 7");
			Assert.StartsWith ("Antenna Gain Calculations", screens [2]);
			Assert.StartsWith ("CyneVex", screens [3]);
			Assert.EndsWith ("open http://www.company.example/\n", screens [3]);
			Assert.Contains ("open http://www.company.example/", screens [4]);
			Assert.Contains ("open mailto:info@company.example", screens [5]);
			// The same item tapped again opens its address again.
			Assert.Contains ("open mailto:info@company.example", screens [6]);
			Assert.Contains ("open http://www.company.example/", screens [7]);
		}

		[Fact]
		public void EachTipIconOpensItsHelpAndOkClosesIt ()
		{
			// For each calculator i: open it, open its tip, tap OK, go back. Tooltips is then at
			// screen 3 + 4i, and the page is the same before and after the tip.
			var screens = Run (Enumerable.Range (1, 6).SelectMany (i => new [] { $"tap {i}", "tap 1", "tap 1", "back" }).ToArray ());
			for (int i = 0; i < 6; i++) {
				Assert.StartsWith ("Tooltips", screens [3 + 4 * i]);
				Assert.Equal (screens [2 + 4 * i], screens [4 + 4 * i]);
			}
		}
	}
}
