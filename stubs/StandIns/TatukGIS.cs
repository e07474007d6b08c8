// Stand-in for the TatukGIS map library, which no package registry serves: only the members that
// the instrument form calls. Coordinate systems keep what they are given (no EPSG tables); the one
// conversion the form needs, WGS 84 degrees to Web Mercator metres, is computed for real, and the
// viewer paints its centre as text in place of a map.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TatukGIS.NDK
{
	public class TGIS_Point
	{
		public TGIS_Point(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }
	}

	public class TGIS_CSAbstract
	{
		public int EPSG { get; set; }

		public string WKT { get; set; }
	}

	public class TGIS_CSUnits : TGIS_CSAbstract
	{
	}

	public class TGIS_CSProjAbstract : TGIS_CSAbstract
	{
	}

	public class TGIS_CSProjParameters
	{
		public int Projection { get; set; }
	}

	public class TGIS_CSCoordinateSystem : TGIS_CSAbstract
	{
		private const double EarthRadius = 6378137.0;

		public TGIS_Point ToCS(TGIS_CSCoordinateSystem target, TGIS_Point point)
		{
			if (EPSG == target.EPSG)
			{
				return point;
			}
			// Any other pair of codes throws in this stub, while TatukGIS converts between the
			// coordinate systems it knows.
			if (EPSG != 4326 || target.EPSG != 3785)
			{
				throw new NotSupportedException();
			}
			double x = EarthRadius * point.X * Math.PI / 180.0;
			double y = EarthRadius * Math.Log(Math.Tan(Math.PI / 4.0 + point.Y * Math.PI / 360.0));
			return new TGIS_Point(x, y);
		}
	}

	public class TGIS_CSGeographicCoordinateSystem : TGIS_CSCoordinateSystem
	{
	}

	public class TGIS_CSProjectedCoordinateSystem : TGIS_CSCoordinateSystem
	{
		public TGIS_CSProjectedCoordinateSystem(int epsg, string wkt, int geographicEpsg, int unitsEpsg, int projectionEpsg, TGIS_CSProjParameters parameters)
		{
			EPSG = epsg;
			WKT = wkt;
			GeographicEPSG = geographicEpsg;
			UnitsEPSG = unitsEpsg;
			ProjectionEPSG = projectionEpsg;
			Parameters = parameters;
		}

		public int GeographicEPSG { get; private set; }

		public int UnitsEPSG { get; private set; }

		public int ProjectionEPSG { get; private set; }

		public TGIS_CSProjParameters Parameters { get; private set; }
	}

	public static class TGIS_CSFactory
	{
		public static TGIS_CSCoordinateSystem ByEPSG(int epsg)
		{
			return new TGIS_CSCoordinateSystem { EPSG = epsg };
		}
	}

	public class TGIS_CSGeographicCoordinateSystemList
	{
		public TGIS_CSGeographicCoordinateSystem ByEPSG(int epsg)
		{
			return new TGIS_CSGeographicCoordinateSystem { EPSG = epsg };
		}
	}

	public class TGIS_CSUnitsList
	{
		public TGIS_CSUnits ByWKT(string wkt)
		{
			return new TGIS_CSUnits { WKT = wkt };
		}
	}

	public class TGIS_CSProjList
	{
		public TGIS_CSProjAbstract ByWKT(string wkt)
		{
			return new TGIS_CSProjAbstract { WKT = wkt };
		}
	}

	public class TGIS_CSProjectedCoordinateSystemList
	{
		public TGIS_CSProjParameters DefaultParams(int projection)
		{
			return new TGIS_CSProjParameters { Projection = projection };
		}
	}

	public static class TGIS_Utils
	{
		public static readonly TGIS_CSGeographicCoordinateSystemList CSGeographicCoordinateSystemList = new TGIS_CSGeographicCoordinateSystemList();
		public static readonly TGIS_CSUnitsList CSUnitsList = new TGIS_CSUnitsList();
		public static readonly TGIS_CSProjList CSProjList = new TGIS_CSProjList();
		public static readonly TGIS_CSProjectedCoordinateSystemList CSProjectedCoordinateSystemList = new TGIS_CSProjectedCoordinateSystemList();
	}

	public class TGIS_ViewerWnd : UserControl
	{
		private TGIS_Point center = new TGIS_Point(0.0, 0.0);

		public TGIS_CSCoordinateSystem CS { get; set; }

		/// <summary>
		/// CachedPaint and IncrementalPaint are stored and never read in this stub; in TatukGIS
		/// they change how the viewer paints.
		/// </summary>
		public bool CachedPaint { get; set; }

		public bool IncrementalPaint { get; set; }

		public TGIS_Point Center
		{
			get { return center; }
			set { center = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Brush brush = new SolidBrush(ForeColor))
			{
				e.Graphics.DrawString(string.Format("{0:F0} {1:F0}", center.X, center.Y), Font, brush, 0.0f, Height / 2.0f);
			}
		}
	}
}
