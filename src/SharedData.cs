using System;

/// <summary>The aircraft's own position and speeds, as the last refresh read them.</summary>
public static class OwnshipData
{
	public static double GroundSpeed;
	public static double Latitude;
	public static double Longitude;
	public static double Elevation;
	public static double RadioAltitude;
}

/// <summary>The AI aircraft, and where each lies from the aircraft.</summary>
public static class TrafficData
{
	public static double[] Latitude = new double[19];
	public static double[] Longitude = new double[19];
	public static double[] Elevation = new double[19];
	public static double[] RelativeAltitude = new double[19];
	public static double[] Bearing = new double[19];
	public static double[] Distance = new double[19];
	public static bool[] IsMoving = new bool[19];
}

public static class ZoomDistances
{
	public static double bu, bv, bw, bx, bz, ca, cb, cc, cd, ce, cf;
}

public static class GeoMath
{
	private const double EarthRadiusKm = 6371.0;

	/// <summary>Initial great-circle bearing from the first point to the second, 0 to 360 degrees.</summary>
	public static double Bearing(double lat1, double lon1, double lat2, double lon2)
	{
		double phi1 = Radians(lat1), phi2 = Radians(lat2), deltaLambda = Radians(lon2 - lon1);
		double y = Math.Sin(deltaLambda) * Math.Cos(phi2);
		double x = Math.Cos(phi1) * Math.Sin(phi2) - Math.Sin(phi1) * Math.Cos(phi2) * Math.Cos(deltaLambda);
		return (Math.Atan2(y, x) * 180.0 / Math.PI + 360.0) % 360.0;
	}

	/// <summary>Great-circle distance in kilometres.</summary>
	public static double Distance(double lat1, double lon1, double lat2, double lon2)
	{
		double a = Math.Pow(Math.Sin(Radians(lat2 - lat1) / 2.0), 2.0) + Math.Cos(Radians(lat1)) * Math.Cos(Radians(lat2)) * Math.Pow(Math.Sin(Radians(lon2 - lon1) / 2.0), 2.0);
		return 2.0 * EarthRadiusKm * Math.Asin(Math.Sqrt(a));
	}

	private static double Radians(double degrees)
	{
		return degrees * Math.PI / 180.0;
	}
}
