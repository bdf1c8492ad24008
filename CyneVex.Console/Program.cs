// The start: what MainActivity is in CyneVex.Droid, with the console host in the phone's place.
using System.Reflection;
using CyneVex;
using CyneVex.Functions;
using CyneVex.Stubs;
using Xamarin.Forms;

Forms.Init ();
DependencyService.Register<IThisLocation, ThisLocation> ();
// Only major.minor is kept, e.g. "2.3"; MainPage compares it with the stored AcceptedTerms value.
App.GlobalParameters.Version = Assembly.GetEntryAssembly ().GetName ().Version.ToString (2);
ConsoleHost.Run (new App ());
