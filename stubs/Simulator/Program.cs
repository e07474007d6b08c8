// Stand-in for the simulator and its plug-in, a host these machines lack. It writes the seven
// shared-memory areas once, in the layout that the instrument reads, and ends:
//   Simulator.exe TrueAirspeed=61.7 Latitude=47.45 ButtonPressed=-847886957 AI=47.46,-122.3,500,0,0,0
// Each Name=value argument sets the field of that name; each AI=lat,lon,elevation,speed1,speed2,speed3
// argument sets the next AI aircraft. Fields not named are written as zero or empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;

namespace Simulator
{
	public static class Program
	{
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		private static readonly List<double[]> aiAircraft = new List<double[]>();

		public static void Main(string[] args)
		{
			values.Clear();
			aiAircraft.Clear();
			foreach (string argument in args)
			{
				string name = argument.Substring(0, argument.IndexOf('='));
				string value = argument.Substring(name.Length + 1);
				if (name == "AI")
				{
					aiAircraft.Add(value.Split(',').Select(Number).ToArray());
				}
				else
				{
					values[name] = value;
				}
			}
			Write("AcfSystemsData", writer => writer.Write((int)Field("AvionicsPowerOn")));
			Write("EnviroData", writer => writer.Write(Field("IsDark")));
			Write("FlightData", writer => Doubles(writer, "TrueAirspeed", "GroundSpeed", "RadioAltPilot"));
			Write("GPSData", writer => Doubles(writer, "Latitude", "Longitude", "Elevation", "Track"));
			Write("AIAircraftData", writer =>
			{
				for (int field = 0; field < 6; field++)
				{
					for (int i = 0; i < 19; i++)
					{
						writer.Write(i < aiAircraft.Count ? aiAircraft[i][field] : 0.0);
					}
				}
			});
			Write("MiscData", writer => Text(writer, "Simulator"));
			Write("ButtonData", writer => Text(writer, "ButtonPressed"));
		}

		private static double Number(string text)
		{
			return double.Parse(text, CultureInfo.InvariantCulture);
		}

		private static double Field(string name)
		{
			return values.ContainsKey(name) ? Number(values[name]) : 0.0;
		}

		private static void Doubles(BinaryWriter writer, params string[] names)
		{
			foreach (string name in names)
			{
				writer.Write(Field(name));
			}
		}

		private static void Text(BinaryWriter writer, string name)
		{
			byte[] bytes = new byte[64];
			string text = values.ContainsKey(name) ? values[name] : string.Empty;
			Encoding.UTF8.GetBytes(text, 0, text.Length, bytes, 0);
			writer.Write(bytes);
		}

		private static void Write(string area, Action<BinaryWriter> fields)
		{
			using (MemoryMappedFile file = MemoryMappedFile.CreateFromFile(Path.GetTempPath() + area, FileMode.OpenOrCreate, null, 1024))
			using (MemoryMappedViewStream stream = file.CreateViewStream())
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				fields(writer);
			}
		}
	}
}
