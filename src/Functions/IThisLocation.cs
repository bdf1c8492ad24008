/*
 * Contracts for a location provider: a method that requests the position, and an event whose
 * arguments carry latitude and longitude.
 */
using System;

namespace CyneVex.Functions
{
	public interface IThisLocation
	{
		void getThisLocation();
		event EventHandler<MyLocationEventArgs> locationSet;
	}

	public interface MyLocationEventArgs
	{
		double lat { get; set;}
		double lng { get; set;}
	}
}
