using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MemoryMap
{
	/// <summary>
	/// One shared-memory area that the simulator side writes: a 1024-byte file-backed map named
	/// after the area's class in the temporary folder. The fields of T lie in declaration order from
	/// offset 0, little-endian: double 8 bytes, int 4, an array of 19 doubles 152, a string 64 bytes
	/// of UTF-8 padded with zeros.
	/// </summary>
	public class MemoryArea<T> where T : new()
	{
		public static T data;
		protected static MemoryMappedViewAccessor view;
		private static MemoryMappedFile file;

		public static void openOrCreate()
		{
			file = MemoryMappedFile.CreateFromFile(Path.GetTempPath() + typeof(T).DeclaringType.Name, FileMode.OpenOrCreate, null, 1024);
		}

		public static void initialize()
		{
			view = file.CreateViewAccessor();
			data = new T();
		}

		public static void read()
		{
			long offset = 0;
			foreach (FieldInfo field in typeof(T).GetFields().OrderBy(field => field.MetadataToken))
			{
				if (field.FieldType == typeof(int))
				{
					field.SetValue(data, view.ReadInt32(offset));
					offset += 4;
				}
				else if (field.FieldType == typeof(double))
				{
					field.SetValue(data, view.ReadDouble(offset));
					offset += 8;
				}
				else if (field.FieldType == typeof(double[]))
				{
					view.ReadArray(offset, (double[])field.GetValue(data), 0, 19);
					offset += 152;
				}
				else
				{
					byte[] bytes = new byte[64];
					view.ReadArray(offset, bytes, 0, 64);
					field.SetValue(data, Encoding.UTF8.GetString(bytes).TrimEnd('\0'));
					offset += 64;
				}
			}
		}
	}

	public class AcfSystemsData : MemoryArea<AcfSystemsData.Values>
	{
		public class Values
		{
			public int AvionicsPowerOn;
		}
	}

	public class EnviroData : MemoryArea<EnviroData.Values>
	{
		public class Values
		{
			public double IsDark;
		}
	}

	public class FlightData : MemoryArea<FlightData.Values>
	{
		public class Values
		{
			public double TrueAirspeed;
			public double GroundSpeed;
			public double RadioAltPilot;
		}
	}

	public class GPSData : MemoryArea<GPSData.Values>
	{
		public class Values
		{
			public double Latitude;
			public double Longitude;
			public double Elevation;
			public double Track;
		}
	}

	public class AIAircraftData : MemoryArea<AIAircraftData.Values>
	{
		public class Values
		{
			public double[] Latitude = new double[19];
			public double[] Longitude = new double[19];
			public double[] Elevation = new double[19];
			public double[] Speed1 = new double[19];
			public double[] Speed2 = new double[19];
			public double[] Speed3 = new double[19];
		}
	}

	public class MiscData : MemoryArea<MiscData.Values>
	{
		public class Values
		{
			public string Simulator = string.Empty;
		}
	}

	public class ButtonData : MemoryArea<ButtonData.Values>
	{
		public class Values
		{
			public string ButtonPressed = string.Empty;
		}

		public static void getButtonPress()
		{
			read();
		}

		/// <summary>Clears the stored name, so that a press is passed on once.</summary>
		public static void removeButtonPress()
		{
			view.WriteArray(0, new byte[64], 0, 64);
			data.ButtonPressed = string.Empty;
		}
	}
}
