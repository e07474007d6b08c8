using System;
using System.Linq;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;

public sealed partial class InstrumentForm : Form
{
	private void RefreshInstruments(object sender, EventArgs e)
	{
		string[] buttonNames = new string[]
		{
			StringLookup.Get(-847886957), StringLookup.Get(-847886826), StringLookup.Get(-847886749), StringLookup.Get(-847883679),
			StringLookup.Get(-847886733), StringLookup.Get(-847886664), StringLookup.Get(-847886618), StringLookup.Get(-847886602),
			StringLookup.Get(-847886650), StringLookup.Get(-847886634), StringLookup.Get(-847886679), StringLookup.Get(-847886712),
			StringLookup.Get(-847886509), StringLookup.Get(-847881010), StringLookup.Get(-847881055), StringLookup.Get(-847886781),
			StringLookup.Get(-847886766), StringLookup.Get(-847886811), StringLookup.Get(-847886796), StringLookup.Get(-847886841),
			StringLookup.Get(-847886932), StringLookup.Get(-847886972), StringLookup.Get(-847886487), StringLookup.Get(-847886693),
			StringLookup.Get(-847886523), StringLookup.Get(-847886473)
		};
		try
		{
			MemoryMap.EnviroData.read();
			MemoryMap.AcfSystemsData.read();
			MemoryMap.FlightData.read();
			MemoryMap.GPSData.read();
			MemoryMap.AIAircraftData.read();
			MemoryMap.MiscData.read();
			if (simulatorName != MemoryMap.MiscData.data.Simulator)
			{
				simulatorName = MemoryMap.MiscData.data.Simulator;
			}
			if (flightDataEnabled)
			{
				trueAirspeedKnots = Utility.Conv.MPStoKNOTS(MemoryMap.FlightData.data.TrueAirspeed);
				airspeedLabel.Text = Math.Round(trueAirspeedKnots).ToString(StringLookup.Get(-847881040));
				groundSpeedKnots = Utility.Conv.MPStoKNOTS(MemoryMap.FlightData.data.GroundSpeed);
				OwnshipData.GroundSpeed = groundSpeedKnots;
				groundSpeedLabel.Text = Math.Round(groundSpeedKnots).ToString(StringLookup.Get(-847881040));
				latitude = MemoryMap.GPSData.data.Latitude;
				OwnshipData.Latitude = latitude;
				longitude = MemoryMap.GPSData.data.Longitude;
				OwnshipData.Longitude = longitude;
				elevationFeet = Utility.Conv.MtoFT(MemoryMap.GPSData.data.Elevation);
				OwnshipData.Elevation = elevationFeet;
				OwnshipData.RadioAltitude = MemoryMap.FlightData.data.RadioAltPilot;
				track = MemoryMap.GPSData.data.Track;
				double heading = headingSlider.Value * -1.0;
				if (track != heading)
				{
					headingDivisor = headingDivisorSetting;
					if (track > heading && track - heading > 200.0)
					{
						headingDeviation = (track - heading - 360.0) / headingDivisor;
					}
					else if (track < heading && heading - track > 200.0)
					{
						headingDeviation = (track + 360.0 - heading) / headingDivisor;
					}
					else
					{
						headingDeviation = (track - heading) / headingDivisor;
					}
				}
				else
				{
					headingDivisor = 0;
					headingDeviation = 0.0;
				}
				if (trafficEnabled)
				{
					for (int i = 0; i < 19; i++)
					{
						TrafficData.Latitude[i] = MemoryMap.AIAircraftData.data.Latitude[i];
						TrafficData.Longitude[i] = MemoryMap.AIAircraftData.data.Longitude[i];
						TrafficData.Elevation[i] = MemoryMap.AIAircraftData.data.Elevation[i];
						TrafficData.IsMoving[i] = MemoryMap.AIAircraftData.data.Speed1[i] > 0.0 || MemoryMap.AIAircraftData.data.Speed2[i] > 0.0 || MemoryMap.AIAircraftData.data.Speed3[i] > 0.0;
						if (TrafficData.Elevation[i] > 0.0)
						{
							TrafficData.RelativeAltitude[i] = (OwnshipData.Elevation - TrafficData.Elevation[i]) * -1.0;
						}
						else
						{
							TrafficData.RelativeAltitude[i] = 0.0;
						}
						TrafficData.Bearing[i] = GeoMath.Bearing(OwnshipData.Latitude, OwnshipData.Longitude, TrafficData.Latitude[i], TrafficData.Longitude[i]);
						TrafficData.Distance[i] = GeoMath.Distance(OwnshipData.Latitude, OwnshipData.Longitude, TrafficData.Latitude[i], TrafficData.Longitude[i]) * 1000.0;
					}
				}
			}
			SetAvionicsPower(MemoryMap.AcfSystemsData.data.AvionicsPowerOn > 0);
			MemoryMap.ButtonData.getButtonPress();
			if (buttonNames.Contains(MemoryMap.ButtonData.data.ButtonPressed))
			{
				SendButtonPress(buttonHandle, string.Empty, MemoryMap.ButtonData.data.ButtonPressed);
				MemoryMap.ButtonData.removeButtonPress();
			}
			if (Utility.InstrumentSettings.instrumentLighting == StringLookup.Get(-847881029))
			{
				lightingGroupOne.Visible = MemoryMap.EnviroData.data.IsDark > 0.0 && Utility.InstrumentSettings.enableNightMode;
			}
			else if (Utility.InstrumentSettings.instrumentLighting == StringLookup.Get(-847881083))
			{
				lightingGroupTwo.Visible = MemoryMap.EnviroData.data.IsDark > 0.0 && Utility.InstrumentSettings.enableNightMode;
			}
		}
		catch
		{
		}
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.bezelWidget = new PerpetuumSoft.Instrumentation.Forms.InstrumentWidget();
		this.mapViewer = new TatukGIS.NDK.TGIS_ViewerWnd();
		this.overlayWidget = new PerpetuumSoft.Instrumentation.Forms.InstrumentWidget();
		this.mapTimer = new System.Windows.Forms.Timer(this.components);
		this.refreshTimer = new System.Windows.Forms.Timer(this.components);
		this.headingTimer = new System.Windows.Forms.Timer(this.components);
		this.bezelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.SuspendLayout();
		//
		// bezelWidget: the bezel, which also receives the forwarded button presses
		//
		this.bezelWidget.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.bezelWidget.ContextMenuStrip.Items.Add(this.bezelMenuItem);
		this.bezelWidget.Controls.Add(this.mapViewer);
		this.bezelWidget.Dock = System.Windows.Forms.DockStyle.Fill;
		foreach (int id in new int[] { -847872444, -847872429, -847872418, -847872467, -847872456, -847872505, -847872494, -847872287, -847872276, -847872261, -847872311, -847872297, -847872347, -847872333, -847872383, -847872369, -847872355, -847872149, -847872135, -847872185 })
		{
			this.bezelWidget.Instrument.Elements.Add(new PerpetuumSoft.Instrumentation.Model.Label { Name = StringLookup.Get(id) });
		}
		foreach (int id in new int[] { -847872171, -847872220, -847872197, -847872237 })
		{
			this.bezelWidget.Instrument.Elements.Add(new PerpetuumSoft.Instrumentation.Model.Group { Name = StringLookup.Get(id) });
		}
		//
		// mapViewer: the moving map, with the data overlay on top of it
		//
		this.mapViewer.Bounds = new System.Drawing.Rectangle(40, 40, 400, 400);
		this.mapViewer.Controls.Add(this.overlayWidget);
		this.overlayWidget.Dock = System.Windows.Forms.DockStyle.Fill;
		this.overlayWidget.ForeColor = System.Drawing.Color.White;
		foreach (int id in new int[] { -847872021, -847872008, -847872058, -847872041, -847872091 })
		{
			this.overlayWidget.Instrument.Elements.Add(new PerpetuumSoft.Instrumentation.Model.Label { Name = StringLookup.Get(id) });
		}
		this.overlayWidget.Instrument.Elements.Add(new PerpetuumSoft.Instrumentation.Model.Slider { Name = StringLookup.Get(-847872074) });
		//
		// timers and the bezel menu item
		//
		this.refreshTimer.Tick += new System.EventHandler(this.RefreshInstruments);
		this.headingTimer.Interval = 20;
		this.headingTimer.Tick += new System.EventHandler(this.StepHeading);
		this.bezelMenuItem.Click += new System.EventHandler(this.ToggleBezel);
		//
		// InstrumentForm
		//
		this.ClientSize = new System.Drawing.Size(480, 480);
		this.Controls.Add(this.bezelWidget);
		this.Load += new System.EventHandler(this.BindInstrumentElements);
		this.ResumeLayout(false);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private System.ComponentModel.IContainer components;
	private PerpetuumSoft.Instrumentation.Forms.InstrumentWidget bezelWidget, overlayWidget;
	private TatukGIS.NDK.TGIS_ViewerWnd mapViewer;
	private System.Windows.Forms.Timer mapTimer, refreshTimer, headingTimer;
	private System.Windows.Forms.ToolStripMenuItem bezelMenuItem;
	private PerpetuumSoft.Instrumentation.Model.Label pl, pm, pn, po, pp, pq, pr, ps, pt, pu, pv, pw, px, py, pz, qa, qb, qc, qd, qe, airspeedLabel, groundSpeedLabel, qh, qi, qj;
	private PerpetuumSoft.Instrumentation.Model.Group bezelGroup, tw, lightingGroupOne, lightingGroupTwo;
	private PerpetuumSoft.Instrumentation.Model.Slider headingSlider;
	private TatukGIS.NDK.TGIS_CSCoordinateSystem webMercator, wgs84;
	private System.Collections.Generic.List<string> pi = new System.Collections.Generic.List<string>();
	private bool qo, nr, of, tc, my, mz, trafficEnabled, ne, nn, no, nh, nj, ni, nk, flightDataEnabled;
	private int rl, rn, rp, rt, rv, ry, sa, sr, se, sg, sj, sl, st, sv, ta, sy, mapInterval, headingDivisor;
	private int headingDivisorSetting = 10;
	private double nz, oa, trueAirspeedKnots, groundSpeedKnots, latitude, longitude, elevationFeet, track, headingDeviation;
	private string mr, rg, rf, rd, re, tl, mp, simulatorName;
	private System.Drawing.Color tm, tn, rj, ri, rr, rq, rw, sc, sb, sn, sp, sh, sm, so, sw, tb;
	private System.Drawing.Font qt, qu, qv;
	private IntPtr buttonHandle;
}
