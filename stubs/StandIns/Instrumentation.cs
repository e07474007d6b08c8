// Stand-in for the PerpetuumSoft Instrumentation library, which no package registry serves:
// only the members that the instrument form calls. The widget paints the text of its visible
// labels, one a line, in place of the real library's rendering.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;

namespace PerpetuumSoft.Instrumentation.Model
{
	public class Element
	{
		internal Instrument owner;
		private bool visible = true;

		public string Name { get; set; }

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Changed(); }
		}

		protected void Changed()
		{
			if (owner != null)
			{
				owner.Recalculate();
			}
		}
	}

	public class Label : Element
	{
		private string text = string.Empty;

		public string Text
		{
			get { return text; }
			set { text = value; Changed(); }
		}
	}

	public class Group : Element
	{
	}

	public class Slider : Element
	{
		public double Value { get; set; }
	}

	public class ElementCollection : Collection<Element>
	{
		private readonly Instrument owner;

		internal ElementCollection(Instrument owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, Element item)
		{
			item.owner = owner;
			base.InsertItem(index, item);
		}
	}

	public class Instrument
	{
		private readonly Control widget;

		internal Instrument(Control widget)
		{
			this.widget = widget;
			Elements = new ElementCollection(this);
		}

		public ElementCollection Elements { get; private set; }

		public Element GetObject(string name)
		{
			return Elements.FirstOrDefault(element => element.Name == name);
		}

		public void Recalculate()
		{
			widget.Invalidate();
		}
	}
}

namespace PerpetuumSoft.Instrumentation.Forms
{
	public class InstrumentWidget : Control
	{
		public InstrumentWidget()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			Instrument = new Instrument(this);
		}

		public Instrument Instrument { get; private set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			string[] lines = Instrument.Elements.OfType<Model.Label>().Where(label => label.Visible).Select(label => label.Text).ToArray();
			using (Brush brush = new SolidBrush(ForeColor))
			{
				e.Graphics.DrawString(string.Join("\n", lines), Font, brush, PointF.Empty);
			}
		}
	}
}
