// Stand-in for the phone's GPS: the position comes from the environment variable CYNEVEX_POSITION
// ("lat,lng", e.g. 59.33,18.07). Unset, there is no fix and no event.
using System;
using System.Globalization;
using CyneVex.Functions;

namespace CyneVex.Stubs
{
	public class ThisLocation : IThisLocation
	{
		public event EventHandler<MyLocationEventArgs> locationSet;

		public void getThisLocation ()
		{
			var position = Environment.GetEnvironmentVariable ("CYNEVEX_POSITION");
			if (string.IsNullOrEmpty (position))
				return;
			var parts = position.Split (',');
			locationSet?.Invoke (this, new Fix {
				lat = double.Parse (parts [0], CultureInfo.InvariantCulture),
				lng = double.Parse (parts [1], CultureInfo.InvariantCulture)
			});
		}

		class Fix : MyLocationEventArgs
		{
			public double lat { get; set; }
			public double lng { get; set; }
		}
	}
}
