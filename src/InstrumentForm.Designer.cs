using System;
using System.Linq;
using System.Windows.Forms;
using PerpetuumSoft.Framework.Drawing;
using PerpetuumSoft.Framework.Licensing;
using PerpetuumSoft.Instrumentation.Model;

public sealed partial class InstrumentForm : Form
{
	private void RefreshInstruments(object A_0, EventArgs A_1)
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
				double gpsTrack = MemoryMap.GPSData.data.Track;
				double num = headingSlider.Value * -1.0;
				if (gpsTrack != num)
				{
					headingDivisor = headingDivisorSetting;
					if (gpsTrack > num && gpsTrack - num > 200.0)
					{
						headingDeviation = (gpsTrack - num - 360.0) / (double)headingDivisor;
					}
					else if (gpsTrack < num && num - gpsTrack > 200.0)
					{
						headingDeviation = (gpsTrack + 360.0 - num) / (double)headingDivisor;
					}
					else
					{
						headingDeviation = (gpsTrack - num) / (double)headingDivisor;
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

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
