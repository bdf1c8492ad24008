/*
 * Builds the navigation shell: MasterPage supplies the side menu, and the detail area starts as a
 * NavigationPage on LaunchPage, or on SnfPage for tablets. A menu selection either opens an
 * external link or replaces the detail page.
 */
using System;
using Xamarin.Forms;
using CyneVex;
using CyneVex.Pages;
using CyneVex.Tooltip;
using CyneVex.Classes;

namespace CyneVex
{
	public class MainPage : MasterDetailPage
	{
		MasterPage master;
		test testingthisclass = new test ();
		public MainPage ()
		{
			master = new MasterPage ();
			Master = master;
			Title = "CyneVex";
			NavigationPage n = new NavigationPage (new LaunchPage ());
			if (Device.Idiom == TargetIdiom.Tablet)
				n = new NavigationPage (new SnfPage ());

			// firstRun is true only when the saved AcceptedTerms value equals the current Version;
			// otherwise the terms page is pushed modally.
			if (!firstRun ()) {
				
					eula e = new eula ();
					Navigation.PushModalAsync (e);

			}


			Detail = n;

			IsPresented = true;

			IsPresentedChanged += lockMenu;
			IsGestureEnabled = false;
			master.publicitems.ItemSelected += ItemSelectEvent;

		}

		void lockMenu (object sender, EventArgs e)
		{


		}

		private void ItemSelectEvent (object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing SelectedItem raises this event again with null, which the null check skips;
			// clearing also lets the same entry be picked again.
			var o = e.SelectedItem as MenuItems;
			if (o != null) {
				if (1 == o.id) {
					Device.OpenUri(new Uri("mailto:info@company.example"));					
					master.publicitems.SelectedItem = null;
				} else if (2 == o.id) {
					Device.OpenUri (new Uri ("http://www.company.example"));
					master.publicitems.SelectedItem = null;
				} else {
					// TargetType must be a Page with a parameterless constructor; each pick builds
					// a fresh page.
					Detail = new NavigationPage ((Page)Activator.CreateInstance (o.TargetType));
					master.publicitems.SelectedItem = null;
					IsPresented = false;
				}


			}



		}



		private bool firstRun ()
		{
			string version = App.GlobalParameters.Version;

			if (Application.Current.Properties.ContainsKey ("AcceptedTerms")) {

				string termsAccepted = Application.Current.Properties ["AcceptedTerms"].ToString ();

				if (version == termsAccepted) {
					//this is not the first time we've run the app since the terms were accepted
					return true;

				} 
				return false;
			}
			return false;
		}

		protected override bool OnBackButtonPressed ()
		{
			// With the menu open, returning false leaves back handling to the platform; otherwise
			// the menu opens and the press is consumed.
			if (IsPresented) {
				return false; //just close application
			}
			if (!IsPresented) {
				IsPresented = true;
				return true;
			}//show menu
			else {
				return false;
			}
		}



	}
}
