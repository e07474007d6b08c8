/*
 * Exercises the instrument form end to end, reaching its private fields and handlers by
 * reflection. The tests run one at a time because they share Instrument.ini beside the program,
 * the area files in the temporary folder, and static state in InstrumentSettings, ZoomDistances,
 * OwnshipData, TrafficData and the MemoryArea classes. Construction and Dispose both clear the ini
 * file and rerun the settings' type initializer, so no test sees another's settings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MemoryMap;
using PerpetuumSoft.Instrumentation.Model;
using Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the form as the program does (its Load binds the elements, reads the settings
/// and opens the shared-memory areas), feeds it through the simulator stand-in, and runs its own
/// timer handlers.
/// </summary>
public class InstrumentTests : IDisposable
{
	private static readonly string iniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Instrument.ini");
	private InstrumentForm form;

	public InstrumentTests()
	{
		Settings();
	}

	public void Dispose()
	{
		form.Dispose();
		Settings();
	}

	/// <summary>Writes Instrument.ini (none when no lines are given) and reads InstrumentSettings again.</summary>
	private static void Settings(params string[] lines)
	{
		// File.Delete raises no error when the file is absent, so the first run without a file
		// still works.
		File.Delete(iniPath);
		if (lines.Length > 0)
		{
			File.WriteAllLines(iniPath, lines);
		}
		// Rerunning the type initializer sets every InstrumentSettings field back to its
		// initializer value and then applies the file, so settings that one test writes or assigns
		// never reach the next.
		typeof(InstrumentSettings).TypeInitializer.Invoke(null, null);
	}

	private void Start()
	{
		form = new InstrumentForm();
		form.Show();
	}

	private T Get<T>(string field)
	{
		// A misspelt name makes GetField return null and so throws a NullReferenceException, not a
		// failed assert.
		return (T)typeof(InstrumentForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	private void Call(string method, params object[] arguments)
	{
		// Handlers are called with the (sender, e) pair of an event; an exception inside one
		// arrives wrapped in a TargetInvocationException.
		typeof(InstrumentForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, arguments);
	}

	/// <summary>The simulator writes the areas, then two reads: the first follows the avionics power, the second reads the flight data.</summary>
	private void Simulate(params string[] values)
	{
		// Every call rewrites all seven areas, so a value from an earlier call that is not named
		// again becomes zero or empty.
		Simulator.Program.Main(values);
		Call("RefreshInstruments", null, EventArgs.Empty);
		Call("RefreshInstruments", null, EventArgs.Empty);
	}

	private void StepHeading(int steps)
	{
		for (int i = 0; i < steps; i++)
		{
			Call("StepHeading", null, EventArgs.Empty);
		}
	}

	[Fact]
	public void SettingsFileGivesItsValues()
	{
		Settings("[-847878065]", "-847878085=True", "[-847879166]", "-847879156=500", "[-847879137]", "-847877672=x",
			"[-847877716]", "-8478801430=a", "-8478801431=", "-8478801432=b", "-8478801434=c", "[-847877948]", "-847877935=3");
		Start();
		Assert.Equal(Color.Transparent, Get<PerpetuumSoft.Instrumentation.Forms.InstrumentWidget>("overlayWidget").BackColor);
		Assert.Equal(500, Get<Timer>("mapTimer").Interval);
		Assert.Equal(new[] { "a", "b" }, Get<System.Collections.Generic.List<string>>("pi"));
		// 9.84252 is 3 × 3.28084, the metres-to-feet factor of Conv.MtoFT applied to the 3 written
		// last.
		Assert.Equal(9.84252, ZoomDistances.bu, 5);
		Assert.True(Get<bool>("qo"));
		// The file above lacks this key, so starting the form wrote it into Instrument.ini.
		Assert.Equal("True", IniFiles.ReadInstrumentIni("-847879166", "-847877655"));
	}

	[Fact]
	public void MissingSettingsFileGivesDefaults()
	{
		Start();
		Assert.Equal(Color.Black, Get<PerpetuumSoft.Instrumentation.Forms.InstrumentWidget>("overlayWidget").BackColor);
		// Without a file, the map timer fires every 2000 ms and the refresh timer every 200 ms,
		// the default of valueReadInterval.
		Assert.Equal(2000, Get<Timer>("mapTimer").Interval);
		Assert.Equal(200, Get<Timer>("refreshTimer").Interval);
		Assert.Empty(Get<System.Collections.Generic.List<string>>("pi"));
		Assert.Equal(10, ZoomDistances.bu);
		Assert.Equal(4267.2, ZoomDistances.bw);
		Assert.False(Get<bool>("qo"));
		Assert.NotNull(Get<Control>("bezelWidget").ContextMenuStrip);
		// Starting with defaults leaves no Instrument.ini behind; only a saved change creates it.
		Assert.False(File.Exists(iniPath));
	}

	[Fact]
	public void BezelMenuTogglesAndSavesTheBezel()
	{
		Start();
		Group bezel = Get<Group>("bezelGroup");
		ToolStripMenuItem item = Get<ToolStripMenuItem>("bezelMenuItem");
		Assert.True(bezel.Visible);
		Assert.Equal("-847888318", item.Text);
		Assert.False(item.Checked);
		item.PerformClick();
		Assert.False(bezel.Visible);
		Assert.Equal("-847888282", item.Text);
		Assert.True(item.Checked);
		// The click itself saves the new bezel state, creating Instrument.ini although the test
		// started without one.
		Assert.Equal("False", IniFiles.ReadInstrumentIni("-847872124", "-847872104"));
		item.PerformClick();
		Assert.True(bezel.Visible);
		Assert.Equal("-847888318", item.Text);
	}

	[Fact]
	public void LockedInstrumentHasNoMenu()
	{
		// The keys here are InstrumentSettings field names in its own section, which is how its
		// type initializer finds them.
		Settings("[InstrumentSettings]", "lockInstrument=True", "valueReadInterval=300");
		Start();
		Assert.Null(Get<Control>("bezelWidget").ContextMenuStrip);
		Assert.Equal(300, Get<Timer>("refreshTimer").Interval);
	}

	[Fact]
	public void ScreenAndFlightDataFollowAvionicsPower()
	{
		Start();
		Simulate("AvionicsPowerOn=0", "TrueAirspeed=50");
		Assert.False(Get<Control>("mapViewer").Visible);
		Assert.False(Get<Control>("overlayWidget").Visible);
		// With avionics off, flight data is not shown: the label stays empty although TrueAirspeed
		// is 50.
		Assert.Equal(string.Empty, Get<PerpetuumSoft.Instrumentation.Model.Label>("airspeedLabel").Text);
		Simulate("AvionicsPowerOn=1", "TrueAirspeed=50");
		Assert.True(Get<Control>("overlayWidget").Visible);
		// 50 m/s is 50 × 3600 / 1852 = 97.19 knots, shown rounded as 97.
		Assert.Equal(Math.Round(50 * 3600 / 1852.0).ToString("-847881040"), Get<PerpetuumSoft.Instrumentation.Model.Label>("airspeedLabel").Text);
	}

	[Fact]
	public void NightLightingFollowsTheDarkAndTheSetting()
	{
		Start();
		Group one = Get<Group>("lightingGroupOne"), two = Get<Group>("lightingGroupTwo");
		Simulate("IsDark=1");
		Assert.True(one.Visible);
		Assert.False(two.Visible);
		Simulate("IsDark=0");
		Assert.False(one.Visible);
		// Fields assigned directly act on the next refresh; Dispose reruns the type initializer to
		// undo them.
		InstrumentSettings.instrumentLighting = "-847881083";
		Simulate("IsDark=1");
		Assert.True(two.Visible);
		InstrumentSettings.enableNightMode = false;
		Simulate("IsDark=1");
		Assert.False(two.Visible);
	}

	[Fact]
	public void HeadingCardTurnsToTheTrackInItsSteps()
	{
		Start();
		Slider card = Get<Slider>("headingSlider");
		Simulate("AvionicsPowerOn=1", "Track=90");
		StepHeading(9);
		// From 0 toward track 90 the card moves 9 degrees a step, so 9 steps give -81 and the next
		// 2 stop at -90 rather than passing it.
		Assert.Equal(-81, card.Value, 6);
		StepHeading(2);
		Assert.Equal(-90, card.Value, 6);
		card.Value = -350;
		Simulate("AvionicsPowerOn=1", "Track=10");
		StepHeading(10);
		// From -350 (350 degrees) to track 10 the card goes on past 360 to -370, the 20-degree
		// way, rather than back through 340 degrees.
		Assert.Equal(-370, card.Value, 6);
	}

	[Fact]
	public void SimulatorDataReachesTheLabelsOwnshipAndTraffic()
	{
		Start();
		Simulate("AvionicsPowerOn=1", "TrueAirspeed=61.7", "GroundSpeed=60", "RadioAltPilot=120", "Latitude=47.45", "Longitude=-122.3", "Elevation=100",
			"AI=47.46,-122.3,500,0,0,0", "AI=47.45,-122.28,0,0,0,12", "AI=47.46,-122.302,400,0,0,0");
		// 61.7 m/s is 119.93 knots, shown as 120; 60 m/s is 116.63 knots, shown as 117.
		Assert.Equal(120.ToString("-847881040"), Get<PerpetuumSoft.Instrumentation.Model.Label>("airspeedLabel").Text);
		Assert.Equal(117.ToString("-847881040"), Get<PerpetuumSoft.Instrumentation.Model.Label>("groundSpeedLabel").Text);
		Assert.Equal(60 * 3600 / 1852.0, OwnshipData.GroundSpeed, 6);
		Assert.Equal(-122.3, OwnshipData.Longitude);
		// Elevation is kept in feet: 100 m × 3.28084 = 328.084.
		Assert.Equal(328.084, OwnshipData.Elevation, 6);
		Assert.Equal(120, OwnshipData.RadioAltitude);
		// 0.01 degrees of latitude due north is 1111.95 m.
		Assert.Equal(0, TrafficData.Bearing[0], 6);
		// GeoMath.Distance returns 1.11195 km here, so the expected 1111.95 shows that
		// TrafficData.Distance holds metres.
		Assert.Equal(1111.95, TrafficData.Distance[0], 0);
		Assert.Equal(500 - 328.084, TrafficData.RelativeAltitude[0], 6);
		Assert.False(TrafficData.IsMoving[0]);
		// An AI aircraft at elevation 0 has no relative altitude; one due east lies at 90 degrees.
		Assert.Equal(0, TrafficData.RelativeAltitude[1]);
		// Only this aircraft's last value, Speed3, is non-zero, and that alone marks it as moving.
		Assert.True(TrafficData.IsMoving[1]);
		Assert.InRange(TrafficData.Bearing[1], 89.99, 90.01);
		// 0.02 degrees of longitude at latitude 47.45 is about 2223.9 m × cos 47.45°, near 1503 m.
		Assert.InRange(TrafficData.Distance[1], 1502, 1504);
		// Just west of north the bearing is near 360, not negative.
		Assert.InRange(TrafficData.Bearing[2], 352, 354);
	}

	[Fact]
	public void KnownButtonIsPassedOnAndConsumed()
	{
		Start();
		int clicks = 0;
		Button button = new Button { Name = "-847886957" };
		button.Click += (sender, e) => clicks++;
		Get<Control>("bezelWidget").Controls.Add(button);
		Simulate("ButtonPressed=-847886957");
		Assert.Equal(1, clicks);
		// Reading the area again finds the name cleared, so the form removed the press after
		// passing it on.
		ButtonData.getButtonPress();
		Assert.Equal(string.Empty, ButtonData.data.ButtonPressed);
		Simulate("ButtonPressed=unknown");
		ButtonData.getButtonPress();
		// A name that matches no control is left in place rather than cleared.
		Assert.Equal("unknown", ButtonData.data.ButtonPressed);
	}

	[Fact]
	public void MapCentresOnTheAircraftInWebMercator()
	{
		Start();
		Simulate("AvionicsPowerOn=1", "Latitude=47.45", "Longitude=-122.3");
		// The handler is called directly instead of waiting for the map timer.
		Call("RecenterMap", null, EventArgs.Empty);
		TatukGIS.NDK.TGIS_Point center = Get<TatukGIS.NDK.TGIS_ViewerWnd>("mapViewer").Center;
		Assert.InRange(center.X, -13614374.7, -13614372.7);
		Assert.InRange(center.Y, 6015836.4, 6015838.4);
	}
}
