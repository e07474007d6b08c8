/*
 * Loads display settings from an INI store into form fields, binds named elements of two
 * instrument widgets, opens shared-memory data blocks, sets up a map viewer in Web Mercator
 * centred on the aircraft, and starts timers. BindInstrumentElements, an event handler, drives the
 * start-up order: it binds elements, then calls ApplyBezelVisibility, LoadSettings,
 * SetButtonWindow and OpenMemoryMaps, then creates the coordinate systems and calls CenterMap.
 * bezelGroup, wgs84 and webMercator are assigned inside BindInstrumentElements, so ToggleBezel and
 * CenterMap depend on it having run first. ToggleBezel and ApplyBezelVisibility share one INI
 * entry, which ToggleBezel writes and ApplyBezelVisibility reads back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Utility;
using TatukGIS.NDK;
using PerpetuumSoft.Instrumentation.Model;
using MemoryMap;

public sealed partial class InstrumentForm: Form
{
	public InstrumentForm()
	{
		// The widgets and timers used below are referenced only after this call, so nothing else
		// should touch them earlier.
		InitializeComponent();
	}

		/// <summary>
		/// Every setting follows one pattern: the entry is read once to test for null, meaning
		/// missing, and read again to parse it. A missing entry either leaves the field as it was
		/// or assigns the literal default in the else branch. A present but malformed entry throws
		/// FormatException from bool.Parse, int.Parse or double.Parse and stops the rest of the
		/// load. bool.Parse accepts "True" or "False" in any case, which matches what bool.ToString
		/// writes back.
		/// </summary>
		private void LoadSettings()
	{
		// With no else branch, qo keeps whatever value it held before this call when the entry is
		// missing.
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847877655)) != null)
		{
			qo = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847877655)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847877684)) != null)
		{
			if (bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847877684))))
			{
				// A missing entry falls back to the same string as an entry of true.
				mr = StringLookup.Get(-847880110);
			}
			else
			{
				mr = StringLookup.Get(-847880098);
			}
		}
		else
		{
			mr = StringLookup.Get(-847880110);
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878065), StringLookup.Get(-847878051)) != null)
		{
			nr = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878065), StringLookup.Get(-847878051)));
		}
		else
		{
			nr = true;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878065), StringLookup.Get(-847878103)) != null)
		{
			of = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878065), StringLookup.Get(-847878103)));
		}
		else
		{
			of = true;
		}
		// Only an entry of true gives a transparent overlay; false and a missing entry both give
		// black.
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878065), StringLookup.Get(-847878085)) != null)
		{
			if (bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878065), StringLookup.Get(-847878085))))
			{
				overlayWidget.BackColor = Color.Transparent;
			}
			else
			{
				overlayWidget.BackColor = Color.Black;
			}
		}
		else
		{
			overlayWidget.BackColor = Color.Black;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878244)) != null)
		{
			// Colours are stored as one signed 32-bit ARGB integer, so -16777216 (0xFF000000)
			// parses to opaque black and -1 to opaque white.
			tm = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878244))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878027)) != null)
		{
			tn = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878027))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878065), StringLookup.Get(-847878126)) != null)
		{
			string font = IniFiles.ReadInstrumentIni(StringLookup.Get(-847878065), StringLookup.Get(-847878126));
			// The comparison is exact and case-sensitive; a value that matches neither string
			// leaves qv unchanged.
			if (font == StringLookup.Get(-847875327))
			{
				qv = qt;
			}
			else if (font == StringLookup.Get(-847875314))
			{
				qv = qu;
			}
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878065), StringLookup.Get(-847877919)) != null)
		{
			rl = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878065), StringLookup.Get(-847877919)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847872619)) != null)
		{
			rj = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847872619))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847872403)) != null)
		{
			ri = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847872403))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878934)) != null)
		{
			rn = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878934)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878969)) != null)
		{
			rp = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878969)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878986)) != null)
		{
			rr = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878986))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847879007)) != null)
		{
			rq = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847879007))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847879021)) != null)
		{
			rt = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847879021)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878803)) != null)
		{
			rv = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878803)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878841)) != null)
		{
			rw = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878841))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878860)) != null)
		{
			ry = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878860)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878896)) != null)
		{
			sa = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878896)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878715)) != null)
		{
			sc = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878715))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878675)) != null)
		{
			sb = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878675))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878728)) != null)
		{
			sr = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878728)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878770)) != null)
		{
			sn = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878770))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878552)) != null)
		{
			sp = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878552))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878589)) != null)
		{
			se = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878589)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878571)) != null)
		{
			sg = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878571)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878471)) != null)
		{
			sh = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878471))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878617)) != null)
		{
			sj = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878617)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878599)) != null)
		{
			sl = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878599)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878522)) != null)
		{
			sm = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878522))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878501)) != null)
		{
			so = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878501))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878645)) != null)
		{
			st = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878645)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878627)) != null)
		{
			sv = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878627)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878488)) != null)
		{
			sw = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878488))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878417)) != null)
		{
			ta = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878417)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878463)) != null)
		{
			sy = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878463)));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878291)) != null)
		{
			tb = Color.FromArgb(int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878291))));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878445)) != null)
		{
			tc = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878445)));
		}
		// String settings are copied as read, so an empty entry is stored as an empty string
		// rather than skipped.
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878326)) != null)
		{
			rg = IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878326));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878278)) != null)
		{
			rf = IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878278));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878820)) != null)
		{
			rd = IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878820));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878751)) != null)
		{
			re = IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847878751));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847880143), StringLookup.Get(-847877904)) != null)
		{
			tl = IniFiles.ReadInstrumentIni(StringLookup.Get(-847880143), StringLookup.Get(-847877904));
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878235)) != null)
		{
			my = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878235)));
		}
		else
		{
			my = false;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878192)) != null)
		{
			mz = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878192)));
		}
		else
		{
			mz = false;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878381)) != null)
		{
			trafficEnabled = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878381)));
		}
		else
		{
			trafficEnabled = true;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878176)) != null)
		{
			ne = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878176)));
		}
		else
		{
			ne = false;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847879156)) != null)
		{
			mapInterval = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847879156)));
		}
		else
		{
			mapInterval = 2000;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878217)) != null)
		{
			// double.Parse uses the current culture's number format, so the stored text must use
			// that culture's decimal separator.
			nz = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878217)));
		}
		else
		{
			nz = 1.5;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878260)) != null)
		{
			oa = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847878260)));
		}
		else
		{
			oa = 0.5;
		}
		// When the entry is missing, mp takes the same string that the check below compares
		// against, so a missing entry never forces qo.
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847877672)) != null)
		{
			mp = IniFiles.ReadInstrumentIni(StringLookup.Get(-847879137), StringLookup.Get(-847877672));
		}
		else
		{
			mp = StringLookup.Get(-847877564);
		}
		// Any other mp value forces qo to true and saves it, so the earlier read at the top of
		// this method also gives true on the next load.
		if (mp != StringLookup.Get(-847877564))
		{
			qo = true;
			IniFiles.WriteInstrumentIni(StringLookup.Get(-847879166), StringLookup.Get(-847877655), qo.ToString());
		}
		// Reads an indexed list under keys formed from a prefix plus 0, 1, 2 and so on, stopping
		// at the first missing index. Empty entries are skipped but do not stop the scan: entries
		// 0="A", 1="", 2="B" with 3 missing give pi = [A, B].
		int i = 0;
		string entry = string.Empty;
		// The list is cleared first so that calling LoadSettings again does not duplicate entries.
		pi.Clear();
		while (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877716), StringLookup.Get(-847880143) + i.ToString()) != null)
		{
			entry = IniFiles.ReadInstrumentIni(StringLookup.Get(-847877716), StringLookup.Get(-847880143) + i.ToString());
			if (entry != string.Empty)
			{
				pi.Add(entry);
			}
			i++;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872598)) != null)
		{
			nn = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872598)));
		}
		else
		{
			nn = false;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872639)) != null)
		{
			no = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872639)));
		}
		else
		{
			no = false;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872538)) != null)
		{
			nh = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872538)));
		}
		else
		{
			nh = true;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872519)) != null)
		{
			nj = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872519)));
		}
		else
		{
			nj = true;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872568)) != null)
		{
			ni = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872568)));
		}
		else
		{
			ni = true;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872549)) != null)
		{
			nk = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847878310), StringLookup.Get(-847872549)));
		}
		else
		{
			nk = false;
		}
		// ZoomDistances members are set through the type name, so these values are shared beyond
		// this form instance.
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877935)) != null)
		{
			// Only this stored value is scaled, by 3.28084: a stored 5 becomes 16.4042, while the
			// missing-entry default of 10 is used unscaled.
			ZoomDistances.bu = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877935))) * 3.28084;
		}
		else
		{
			ZoomDistances.bu = 10;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877969)) != null)
		{
			// The remaining zoom distances are used as stored, with no scaling.
			ZoomDistances.bw = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877969)));
		}
		else
		{
			ZoomDistances.bw = 4267.2;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877956)) != null)
		{
			ZoomDistances.bv = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877956)));
		}
		else
		{
			ZoomDistances.bv = 64373.8;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847878003)) != null)
		{
			ZoomDistances.bz = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847878003)));
		}
		else
		{
			ZoomDistances.bz = 3048;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877986)) != null)
		{
			ZoomDistances.bx = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877986)));
		}
		else
		{
			ZoomDistances.bx = 22530.76;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877773)) != null)
		{
			ZoomDistances.cb = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877773)));
		}
		else
		{
			ZoomDistances.cb = 365.76;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877820)) != null)
		{
			ZoomDistances.ca = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877820)));
		}
		else
		{
			ZoomDistances.ca = 11265.38;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877799)) != null)
		{
			ZoomDistances.cd = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877799)));
		}
		else
		{
			ZoomDistances.cd = 243.84;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877843)) != null)
		{
			ZoomDistances.cc = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877843)));
		}
		else
		{
			ZoomDistances.cc = 4828.02;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877887)) != null)
		{
			ZoomDistances.cf = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877887)));
		}
		else
		{
			ZoomDistances.cf = 45.72;
		}
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877867)) != null)
		{
			ZoomDistances.ce = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.Get(-847877948), StringLookup.Get(-847877867)));
		}
		else
		{
			ZoomDistances.ce = 1609.34;
		}
		// Recalculates both widgets after the settings are applied.
		RecalculateInstruments();
	}
	
	/// <summary>
	/// Each element is found by name, and the "as" casts give null when no element has that name or
	/// it has another type. The Visible assignments below would then throw NullReferenceException,
	/// so element names must match the instrument models.
	/// </summary>
	private void BindInstrumentElements(object sender, EventArgs e)
	{
		
		pl = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872444)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		pm = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872429)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		pn = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872418)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		po = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872467)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		pp = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872456)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		pq = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872505)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		pr = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872494)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		ps = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872287)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		pt = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872276)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		pu = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872261)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		pv = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872311)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		pw = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872297)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		px = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872347)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		py = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872333)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		pz = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872383)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		qa = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872369)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		qb = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872355)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		qc = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872149)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		qd = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872135)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		qe = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872185)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		bezelGroup = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872171)) as PerpetuumSoft.Instrumentation.Model.Group;
		
		tw = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872220)) as PerpetuumSoft.Instrumentation.Model.Group;
		
		lightingGroupOne = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872197)) as PerpetuumSoft.Instrumentation.Model.Group;
		
		lightingGroupTwo = bezelWidget.Instrument.GetObject(StringLookup.Get(-847872237)) as PerpetuumSoft.Instrumentation.Model.Group;
		
		// Both lighting groups start hidden, whatever their state in the model.
		lightingGroupOne.Visible = false;
		
		lightingGroupTwo.Visible = false;
		
		airspeedLabel = overlayWidget.Instrument.GetObject(StringLookup.Get(-847872021)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		groundSpeedLabel = overlayWidget.Instrument.GetObject(StringLookup.Get(-847872008)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		qh = overlayWidget.Instrument.GetObject(StringLookup.Get(-847872058)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		qi = overlayWidget.Instrument.GetObject(StringLookup.Get(-847872041)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		qj = overlayWidget.Instrument.GetObject(StringLookup.Get(-847872091)) as PerpetuumSoft.Instrumentation.Model.Label;
		
		headingSlider = overlayWidget.Instrument.GetObject(StringLookup.Get(-847872074)) as PerpetuumSoft.Instrumentation.Model.Slider;
		
		// These three overlay labels also start hidden.
		qh.Visible = false;
		
		qi.Visible = false;
		
		qj.Visible = false;
		
		// Needs bezelGroup, which is bound a few lines above, so this call must stay after the
		// lookups.
		ApplyBezelVisibility();
		
		// Settings load after the bezel is applied but before the memory maps open and the map is
		// set up; the map steps and timer interval that follow rely on values LoadSettings fills
		// in, such as mapInterval.
		LoadSettings();
		
		// Reading bezelWidget.Handle creates the window handle if it does not exist yet.
		SetButtonWindow();
		
		OpenMemoryMaps();
		
		// EPSG 4326 is WGS 84 latitude/longitude; the map is displayed in the Web Mercator system
		// and aircraft positions are converted from WGS 84.
		webMercator = TGIS_CSFactory.ByEPSG(3785);
		
		wgs84 = TGIS_CSFactory.ByEPSG(4326);
		
		mapViewer.CS = webMercator;
		
		mapViewer.BorderStyle = BorderStyle.None;
		
		mapViewer.CachedPaint = true;
		
		mapViewer.IncrementalPaint = false;
		
		ym();
		
		xg();
		
		xl();
		
		// Must follow the two coordinate-system assignments, which CenterMap uses; passing true
		// forces the first repaint.
		CenterMap(true);
		
		// Each call of BindInstrumentElements adds another RecenterMap subscription to this timer.
		mapTimer.Tick += RecenterMap;
		
		// The interval comes from mapInterval, which LoadSettings defaults to 2000 ms when the setting
		// is missing; an interval of zero or below makes the Timer throw.
		mapTimer.Interval = mapInterval;
		
		mapTimer.Enabled = true;
		
		mapTimer.Start();
		
		// With the context menu removed, right-clicking the bezel shows no menu.
		if(InstrumentSettings.lockInstrument)
		
		{
			
			bezelWidget.ContextMenuStrip = null;
			
		}
		
		// The refresh rate comes from InstrumentSettings, not from the INI values read in
		// LoadSettings.
		refreshTimer.Interval = InstrumentSettings.valueReadInterval;
		
		refreshTimer.Enabled = true;
		
		headingTimer.Enabled = true;
		
	}
	
	/// <summary>
	/// Each shared block is opened or created first and then initialized, in that order, block by
	/// block.
	/// </summary>
	private void OpenMemoryMaps()
	
    {
    	
        // AcfSystemsData
        AcfSystemsData.openOrCreate();
        AcfSystemsData.initialize();
        //EnviroData
        EnviroData.openOrCreate();
        EnviroData.initialize();
        //GPSData
        GPSData.openOrCreate();
        GPSData.initialize();
        //AIAircraftData
        AIAircraftData.openOrCreate();
        AIAircraftData.initialize();
        //FlightData
        FlightData.openOrCreate();
        FlightData.initialize();
        //MiscData
        MiscData.openOrCreate();
        MiscData.initialize();
        //ButtonData
        ButtonData.openOrCreate();
        ButtonData.initialize();
        
    }
	
	/// <summary>
	/// Convert.ToBoolean on a string accepts "True" or "False" in any case and throws
	/// FormatException otherwise. When no entry exists, InstrumentSettings.showBezel decides
	/// visibility. The final Recalculate makes the change show on the bezel.
	/// </summary>
	private	void ApplyBezelVisibility()
	{
		if (IniFiles.ReadInstrumentIni(StringLookup.Get(-847872124), StringLookup.Get(-847872104)) != null)
		{
			bezelGroup.Visible = Convert.ToBoolean(IniFiles.ReadInstrumentIni(StringLookup.Get(-847872124), StringLookup.Get(-847872104)));
			// Menu text is chosen from bezelGroup's visibility, the same way in both branches: one text
			// when hidden, the other when shown. Checked marks whether a saved setting was found.
			if (!bezelGroup.Visible)
			{
				bezelMenuItem.Text = StringLookup.Get(-847888282);
			}
			else
			{
				bezelMenuItem.Text = StringLookup.Get(-847888318);
			}
			bezelMenuItem.Checked = true;
		}
		else
		{
			bezelGroup.Visible = InstrumentSettings.showBezel;
			if (!bezelGroup.Visible)
			{
				bezelMenuItem.Text = StringLookup.Get(-847888282);
			}
			else
			{
				bezelMenuItem.Text = StringLookup.Get(-847888318);
			}
			bezelMenuItem.Checked = false;
		}
		bezelWidget.Instrument.Recalculate();
	}
	
	/// <summary>
	/// Builds a projected system from a WKT string. The geographic base is looked up by EPSG 4030
	/// and the units are looked up by WKT. Their EPSG codes, with the projection's default
	/// parameters, are passed to the constructor.
	/// </summary>
	private TGIS_CSCoordinateSystem CreateProjectedCoordinateSystem()
	{
		string projectionWkt = StringLookup.Get(-847888189);
		TGIS_CSGeographicCoordinateSystem geographicSystem = TGIS_Utils.CSGeographicCoordinateSystemList.ByEPSG(4030);
		TGIS_CSUnits units = TGIS_Utils.CSUnitsList.ByWKT(StringLookup.Get(-847888209));
		TGIS_CSProjAbstract projection = TGIS_Utils.CSProjList.ByWKT(projectionWkt);
		return new TGIS_CSProjectedCoordinateSystem(-1, projectionWkt, geographicSystem.EPSG, units.EPSG, projection.EPSG, TGIS_Utils.CSProjectedCoordinateSystemList.DefaultParams(projection.EPSG));
	}

	/// <summary>
	/// The screen shows only while the avionics are powered, and the flight data are read only then.
	/// </summary>
	private void SetAvionicsPower(bool on)
	{
		// The bezel widget is not touched, so it stays visible whatever the power state.
		flightDataEnabled = on;
		mapViewer.Visible = on;
		overlayWidget.Visible = on;
	}

	/// <summary>
	/// Turns the heading card one step toward the GPS track; the slider holds minus the heading.
	/// </summary>
	private void StepHeading(object sender, EventArgs e)
	{
		// headingDivisor counts the steps left and headingDeviation is the step size. With a
		// deviation of 2 and a divisor of 5, the slider drops by 10 over five ticks and then stays
		// put until both are set again.
		if (headingDivisor > 0)
		{
			headingSlider.Value -= headingDeviation;
			headingDivisor--;
		}
	}

	/// <summary>
	/// Saves the inverse of the bezel's visibility and applies it.
	/// </summary>
	private void ToggleBezel(object sender, EventArgs e)
	{
		// The inverse is written before ApplyBezelVisibility reads it back, so the entry then
		// always exists and the menu item ends up checked. A visible bezel writes "False" and
		// becomes hidden.
		IniFiles.WriteInstrumentIni(StringLookup.Get(-847872124), StringLookup.Get(-847872104), (!bezelGroup.Visible).ToString());
		ApplyBezelVisibility();
	}

	/// <summary>
	/// The bezel is the window that receives the forwarded button presses.
	/// </summary>
	private void SetButtonWindow()
	{
		// Accessing Handle forces creation of the bezel's window handle, so this runs after the
		// bezel exists.
		buttonHandle = bezelWidget.Handle;
	}

	/// <summary>
	/// Clicks the child control named buttonName, of type className unless that is empty, of the
	/// control whose handle is window.
	/// </summary>
	private void SendButtonPress(IntPtr window, string className, string buttonName)
	{
		// Control.FromHandle returns null for a handle that is not a Windows Forms control, which
		// makes this line throw. Controls.Find searches only direct children, matches names
		// case-insensitively, and throws ArgumentNullException for a null or empty buttonName.
		foreach (Control control in Control.FromHandle(window).Controls.Find(buttonName, false))
		{
			// The type test compares the short type name exactly; every matching child that is an
			// IButtonControl is clicked, not just the first.
			if (control is IButtonControl button && (className == string.Empty || control.GetType().Name == className))
			{
				button.PerformClick();
			}
		}
	}

	private void RecalculateInstruments()
	{
		// Called at the end of LoadSettings so both widgets redraw with the loaded settings.
		bezelWidget.Instrument.Recalculate();
		overlayWidget.Instrument.Recalculate();
	}

	/// <summary>
	/// Centres the map on the aircraft.
	/// </summary>
	private void CenterMap(bool redraw)
	{
		// TGIS_Point takes x then y, so longitude goes first; the point is converted from WGS 84
		// into the map's Web Mercator system.
		mapViewer.Center = wgs84.ToCS(webMercator, new TGIS_Point(OwnshipData.Longitude, OwnshipData.Latitude));
		// The timer path passes false and only moves the centre; start-up passes true to
		// invalidate the viewer as well.
		if (redraw)
		{
			mapViewer.Invalidate();
		}
	}

	private void RecenterMap(object sender, EventArgs e)
	{
		// Runs on each mapTimer tick, every mapInterval milliseconds.
		CenterMap(false);
	}

	private void ym()
	{
		// What this map step did is not known; it is left empty.
	}

	private void xg()
	{
		// What this map step did is not known; it is left empty.
	}

	private void xl()
	{
		// What this map step did is not known; it is left empty.
	}
}
