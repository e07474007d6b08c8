using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Utility
{
	/// <summary>
	/// Instrument.ini beside the program: plain [section] and key=value lines.
	/// </summary>
	public static class IniFiles
	{
		private static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Instrument.ini");

		public static string ReadInstrumentIni(string section, string key)
		{
			List<string> lines = ReadLines();
			int sectionEnd;
			int line = Find(lines, section, key, out sectionEnd);
			return line < 0 ? null : lines[line].Substring(lines[line].IndexOf('=') + 1).Trim();
		}

		public static void WriteInstrumentIni(string section, string key, string value)
		{
			List<string> lines = ReadLines();
			int sectionEnd;
			int line = Find(lines, section, key, out sectionEnd);
			if (line >= 0)
			{
				lines[line] = key + "=" + value;
			}
			else if (sectionEnd >= 0)
			{
				lines.Insert(sectionEnd, key + "=" + value);
			}
			else
			{
				lines.Add("[" + section + "]");
				lines.Add(key + "=" + value);
			}
			File.WriteAllLines(path, lines);
		}

		private static List<string> ReadLines()
		{
			return File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
		}

		/// <summary>
		/// The index of the key's line in the section, or -1; sectionEnd is the index after the
		/// section's last line, or -1 when there is no such section.
		/// </summary>
		private static int Find(List<string> lines, string section, string key, out int sectionEnd)
		{
			sectionEnd = -1;
			bool inSection = false;
			for (int i = 0; i < lines.Count; i++)
			{
				string line = lines[i].Trim();
				if (line.StartsWith("["))
				{
					inSection = line == "[" + section + "]";
				}
				else if (inSection && line.Contains("=") && line.Substring(0, line.IndexOf('=')).Trim() == key)
				{
					return i;
				}
				if (inSection)
				{
					sectionEnd = i + 1;
				}
			}
			return -1;
		}
	}

	/// <summary>
	/// The instrument's own settings, read once from section InstrumentSettings of Instrument.ini,
	/// key = the field's name; a field whose key is absent keeps its default.
	/// </summary>
	public static class InstrumentSettings
	{
		public static bool showBezel = true;
		public static bool lockInstrument = false;
		public static int valueReadInterval = 200;
		public static string instrumentLighting = StringLookup.Get(-847881029);
		public static bool enableNightMode = true;

		static InstrumentSettings()
		{
			foreach (FieldInfo field in typeof(InstrumentSettings).GetFields())
			{
				string value = IniFiles.ReadInstrumentIni("InstrumentSettings", field.Name);
				if (value != null)
				{
					field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
				}
			}
		}
	}

	public static class Conv
	{
		public static double MPStoKNOTS(double metresPerSecond)
		{
			return metresPerSecond * 3600.0 / 1852.0;
		}

		public static double MtoFT(double metres)
		{
			return metres * 3.28084;
		}
	}
}
