// Stands in for the OpenFlashChart .NET library (no registry serves it). Only what the admin Report_*
// pages call: a bar chart with title, x-axis labels and y-axis range, written by ToPrettyString() as
// the chart's JSON data text (title, elements[type bar, colour, alpha, font-size, tip,
// values[top, bottom, on-click]], x_axis.labels.labels, y_axis min/max/steps) that the flash chart loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace OpenFlashChart
{
	/// <summary>可写成 JSON 对象的图表部件：按顺序给出键和值</summary>
	public abstract class ChartElement
	{
		internal abstract IEnumerable<KeyValuePair<string, object>> Members();

		internal static KeyValuePair<string, object> M(string key, object value)
		{
			return new KeyValuePair<string, object>(key, value);
		}
	}

	public class OpenFlashChart : ChartElement
	{
		readonly List<object> elements = new List<object>();

		public Title Title { get; set; }
		public XAxis X_Axis { get; set; }
		public YAxis Y_Axis { get; set; } = new YAxis();

		public void AddElement(Bar bar)
		{
			elements.Add(bar);
		}

		internal override IEnumerable<KeyValuePair<string, object>> Members()
		{
			if (Title != null) yield return M("title", Title);
			yield return M("elements", elements);
			if (X_Axis != null) yield return M("x_axis", X_Axis);
			if (Y_Axis != null) yield return M("y_axis", Y_Axis);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, this, null);
			return sb.ToString();
		}

		/// <summary>带缩进的 JSON</summary>
		public string ToPrettyString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, this, "");
			return sb.ToString();
		}

		static void Write(StringBuilder sb, object value, string indent)
		{
			string inner = indent == null ? null : indent + "  ";
			string nl = indent == null ? "" : "\n";
			if (value == null) sb.Append("null");
			else if (value is string) Quote(sb, (string)value);
			else if (value is bool) sb.Append((bool)value ? "true" : "false");
			else if (value is double || value is float || value is decimal || value is int || value is long)
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			else if (value is ChartElement)
			{
				sb.Append("{");
				bool first = true;
				foreach (KeyValuePair<string, object> m in ((ChartElement)value).Members())
				{
					sb.Append(first ? "" : ",").Append(nl).Append(inner);
					Quote(sb, m.Key);
					sb.Append(indent == null ? ":" : ": ");
					Write(sb, m.Value, inner);
					first = false;
				}
				sb.Append(first ? "" : nl + indent).Append("}");
			}
			else if (value is IEnumerable)
			{
				sb.Append("[");
				bool first = true;
				foreach (object item in (IEnumerable)value)
				{
					sb.Append(first ? "" : ",").Append(nl).Append(inner);
					Write(sb, item, inner);
					first = false;
				}
				sb.Append(first ? "" : nl + indent).Append("]");
			}
			else Quote(sb, Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		static void Quote(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				if (c == '"' || c == '\\') sb.Append('\\').Append(c);
				else if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
				else sb.Append(c);
			}
			sb.Append('"');
		}
	}

	public class Title : ChartElement
	{
		readonly string text;

		public Title(string text)
		{
			this.text = text;
		}

		internal override IEnumerable<KeyValuePair<string, object>> Members()
		{
			yield return M("text", text);
		}
	}

	public class XAxis : ChartElement
	{
		public XAxisLabels Labels { get; set; } = new XAxisLabels();

		internal override IEnumerable<KeyValuePair<string, object>> Members()
		{
			yield return M("labels", Labels);
		}
	}

	public class XAxisLabels : ChartElement
	{
		string[] labels = new string[0];

		public void SetLabels(string[] labels)
		{
			this.labels = labels ?? new string[0];
		}

		internal override IEnumerable<KeyValuePair<string, object>> Members()
		{
			yield return M("labels", labels);
		}
	}

	public class YAxis : ChartElement
	{
		double min, max = 10, steps = 1;

		public void SetRange(int min, double max, int steps)
		{
			this.min = min;
			this.max = max;
			this.steps = steps;
		}

		internal override IEnumerable<KeyValuePair<string, object>> Members()
		{
			yield return M("min", min);
			yield return M("max", max);
			yield return M("steps", steps);
		}
	}

	public class Bar : ChartElement
	{
		public string Colour { get; set; }
		public double Alpha { get; set; } = 1;
		public int FontSize { get; set; } = 10;
		public string Tooltip { get; set; }
		public List<object> Values { get; set; } = new List<object>();

		internal override IEnumerable<KeyValuePair<string, object>> Members()
		{
			yield return M("type", "bar");
			if (Colour != null) yield return M("colour", Colour);
			yield return M("alpha", Alpha);
			yield return M("font-size", FontSize);
			if (Tooltip != null) yield return M("tip", Tooltip);
			yield return M("values", Values);
		}
	}

	public class BarValue : ChartElement
	{
		readonly double top;
		readonly int bottom;

		public BarValue(double top, int bottom)
		{
			this.top = top;
			this.bottom = bottom;
		}

		public string OnClick { get; set; }

		internal override IEnumerable<KeyValuePair<string, object>> Members()
		{
			yield return M("top", top);
			yield return M("bottom", bottom);
			if (OnClick != null) yield return M("on-click", OnClick);
		}
	}
}
