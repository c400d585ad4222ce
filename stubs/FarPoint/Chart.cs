// Stand-in for FarPoint (GrapeCity Spread for ASP.NET): the chart control. Holds the model that the site
// builds (line and pie series, plot, label and legend areas) and renders it with System.Drawing as a plain
// image of the chart's size: title, axes with their labels, one line per series or the pie slices, legend.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using FarPoint.Web.Chart.Axis;
using FarPoint.Web.Chart.Data;
using FarPoint.Web.Chart.Plot;
using FarPoint.Web.Chart.Titles;

namespace FarPoint.Web.Chart
{
    public enum MarkerShape { Square, Circle, Diamond, Triangle, Cross, X, Star, Line, None }

    public class BuiltinMarker
    {
        public MarkerShape Shape { get; }
        public float Size { get; }
        public BuiltinMarker(MarkerShape shape, float size) { Shape = shape; Size = size; }
    }

    public class LineSeries : SeriesBase
    {
        /// <summary>
        /// RenderImage never draws this marker in this stub, so lines show without point symbols;
        /// FarPoint draws the chosen marker at each data point.
        /// </summary>
        public BuiltinMarker PointMarker { get; set; }
    }

    public class PieSeries : SeriesBase
    {
        public string LabelNumberFormat { get; set; } = "0";
        public bool LabelContainsValue { get; set; }
        public bool LabelVisible { get; set; }
    }

    public class YPlotArea : PlotArea
    {
        public IndexAxis XAxis { get; } = new IndexAxis();
        public List<ValueAxis> YAxes { get; } = new List<ValueAxis> { new ValueAxis() };
    }

    public class PiePlotArea : PlotArea
    {
    }

    public class LabelArea : AreaBase
    {
        public string Text { get; set; } = "";
    }

    public class LegendArea : AreaBase
    {
    }

    public class ChartModel
    {
        public List<PlotArea> PlotAreas { get; } = new List<PlotArea>();
        public List<LabelArea> LabelAreas { get; } = new List<LabelArea>();
        public List<LegendArea> LegendAreas { get; } = new List<LegendArea>();
    }

    public class FpChart
    {
        private static readonly System.Drawing.Color[] Palette =
            { System.Drawing.Color.SteelBlue, System.Drawing.Color.OrangeRed, System.Drawing.Color.SeaGreen, System.Drawing.Color.Goldenrod };

        public ChartModel Model { get; set; } = new ChartModel();
        public int Width { get; set; } = 400;
        public int Height { get; set; } = 300;

        public System.Drawing.Image RenderImage()
        {
            var bitmap = new Bitmap(Width, Height);
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(System.Drawing.Color.White);
                foreach (var plot in Model.PlotAreas)
                {
                    var bounds = new RectangleF(plot.Location.X * Width, plot.Location.Y * Height, plot.Size.Width * Width, plot.Size.Height * Height);
                    if (plot is YPlotArea y) DrawLines(g, y, bounds, font);
                    else DrawPie(g, plot, bounds, font);
                }
                foreach (var label in Model.LabelAreas)
                    using (var titleFont = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold))
                        DrawAligned(g, label, label.Text, titleFont);
                foreach (var legend in Model.LegendAreas)
                    DrawLegend(g, legend, font);
            }
            return bitmap;
        }

        private void DrawLines(Graphics g, YPlotArea plot, RectangleF bounds, Font font)
        {
            var axis = plot.YAxes[0];
            var values = plot.Series.SelectMany(s => s.Values).ToList();
            double max = axis.AutoMaximum ? (values.Count > 0 ? values.Max() : 1) : axis.Maximum;
            double min = axis.AutoMinimum ? (values.Count > 0 ? Math.Min(0, values.Min()) : 0) : axis.Minimum;
            if (max <= min) max = min + 1;
            g.DrawRectangle(Pens.Gray, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            for (int i = 0; i <= 4; i++)
            {
                double v = min + (max - min) * i / 4;
                float yy = bounds.Bottom - bounds.Height * i / 4;
                g.DrawLine(Pens.LightGray, bounds.Left, yy, bounds.Right, yy);
                string text = v.ToString(axis.LabelNumberFormat);
                g.DrawString(text, font, Brushes.Black, bounds.Left - g.MeasureString(text, font).Width - 2, yy - 6);
            }
            int count = plot.Series.Count > 0 ? plot.Series.Max(s => s.Values.Count) : 0;
            float step = count > 1 ? bounds.Width / (count - 1) : 0;
            var categories = plot.Series.FirstOrDefault()?.CategoryNames ?? new List<string>();
            double unit = plot.XAxis.AutoMajorUnit || plot.XAxis.MajorUnit < 1 ? Math.Max(1, count / 4) : plot.XAxis.MajorUnit;
            using (var labelFont = plot.XAxis.LabelTextFont ?? new Font(FontFamily.GenericSansSerif, 7f))
                for (double i = 0; i < categories.Count; i += unit)
                    g.DrawString(categories[(int)i], labelFont, Brushes.Black, bounds.Left + step * (int)i - 20, bounds.Bottom + 3);
            for (int s = 0; s < plot.Series.Count; s++)
            {
                var points = plot.Series[s].Values.Select((v, i) => new PointF(bounds.Left + step * i,
                    bounds.Bottom - (float)((Math.Max(min, Math.Min(max, v)) - min) / (max - min)) * bounds.Height)).ToArray();
                using (var pen = new Pen(Palette[s % Palette.Length], 1.5f))
                    if (points.Length > 1) g.DrawLines(pen, points);
                    else if (points.Length == 1) g.FillEllipse(pen.Brush, points[0].X - 2, points[0].Y - 2, 4, 4);
            }
        }

        private void DrawPie(Graphics g, PlotArea plot, RectangleF bounds, Font font)
        {
            var pie = plot.Series.OfType<PieSeries>().FirstOrDefault();
            if (pie == null) return;
            double total = pie.Values.Sum();
            float side = Math.Min(bounds.Width, bounds.Height);
            var circle = new RectangleF(bounds.X + (bounds.Width - side) / 2, bounds.Y + (bounds.Height - side) / 2, side, side);
            float start = -90;
            for (int i = 0; i < pie.Values.Count; i++)
            {
                float sweep = total > 0 ? (float)(pie.Values[i] / total * 360) : 0;
                using (var brush = new SolidBrush(Palette[i % Palette.Length]))
                    if (sweep > 0) g.FillPie(brush, circle.X, circle.Y, circle.Width, circle.Height, start, sweep);
                if (pie.LabelVisible && sweep > 0)
                {
                    double angle = (start + sweep / 2) * Math.PI / 180;
                    string text = pie.LabelContainsValue ? (total > 0 ? pie.Values[i] / total : 0).ToString(pie.LabelNumberFormat) : "";
                    g.DrawString(text, font, Brushes.Black, circle.X + side / 2 + (float)Math.Cos(angle) * side / 3 - 15,
                        circle.Y + side / 2 + (float)Math.Sin(angle) * side / 3 - 6);
                }
                start += sweep;
            }
        }

        private void DrawLegend(Graphics g, LegendArea legend, Font font)
        {
            var names = new List<string>();
            foreach (var plot in Model.PlotAreas)
                names.AddRange(plot is PiePlotArea ? plot.Series.SelectMany(s => s.CategoryNames) : plot.Series.Select(s => s.SeriesName));
            if (names.Count == 0) return;
            float lineHeight = font.GetHeight(g) + 2;
            float width = names.Max(n => g.MeasureString(n ?? "", font).Width) + 16;
            var origin = Place(legend, width, lineHeight * names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                using (var brush = new SolidBrush(Palette[i % Palette.Length]))
                    g.FillRectangle(brush, origin.X, origin.Y + i * lineHeight + 2, 10, 8);
                g.DrawString(names[i] ?? "", font, Brushes.Black, origin.X + 14, origin.Y + i * lineHeight);
            }
        }

        private void DrawAligned(Graphics g, AreaBase area, string text, Font font)
        {
            var size = g.MeasureString(text ?? "", font);
            g.DrawString(text ?? "", font, Brushes.Black, Place(area, size.Width, size.Height));
        }

        /// <summary>The top-left corner of a box whose alignment point sits at the area's location.</summary>
        private PointF Place(AreaBase area, float width, float height)
        {
            float x = area.Location.X * Width - area.AlignmentX * width;
            float y = area.Location.Y * Height - area.AlignmentY * height;
            return new PointF(Math.Max(0, Math.Min(Width - width, x)), Math.Max(0, Math.Min(Height - height, y)));
        }
    }
}

namespace FarPoint.Web.Chart.Data
{
    public abstract class SeriesBase
    {
        public string SeriesName { get; set; } = "";
        public List<double> Values { get; } = new List<double>();
        public List<string> CategoryNames { get; } = new List<string>();
    }
}

namespace FarPoint.Web.Chart.Plot
{
    public abstract class PlotArea
    {
        public PointF Location { get; set; }
        public SizeF Size { get; set; } = new SizeF(0.8f, 0.8f);
        public List<SeriesBase> Series { get; } = new List<SeriesBase>();
    }
}

namespace FarPoint.Web.Chart.Titles
{
    public abstract class AreaBase
    {
        public PointF Location { get; set; }
        public float AlignmentX { get; set; }
        public float AlignmentY { get; set; }
    }
}

namespace FarPoint.Web.Chart.Axis
{
    public class IndexAxis
    {
        public System.Drawing.Font LabelTextFont { get; set; }
        public bool AutoMinorUnit { get; set; } = true;
        public bool AutoMajorUnit { get; set; } = true;
        public double MinorUnit { get; set; }
        public double MajorUnit { get; set; }
    }

    public class ValueAxis
    {
        public string LabelNumberFormat { get; set; } = "0";
        public bool AutoMaximum { get; set; } = true;
        public bool AutoMinimum { get; set; } = true;
        public double Maximum { get; set; }
        public double Minimum { get; set; }
    }
}
