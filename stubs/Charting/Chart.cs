// A stand-in for the framework chart control (Mono's one throws NotImplementedException): only the
// members the program calls; each series is drawn as a line scaled to its chart area's axes.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Line,
    }

    public enum MarkerStyle
    {
        None,
    }

    public class Chart : Control
    {
        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();

        public Chart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        /// <summary>
        /// This stub only repaints; the library's chart also recomputes the axis values it set
        /// automatically.
        /// </summary>
        public void ResetAutoValues()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Series s in Series)
            {
                ChartArea area = ChartAreas.Find(a => a.Name == s.ChartArea) ?? (ChartAreas.Count > 0 ? ChartAreas[0] : null);
                // Axes whose limits are never set keep 0 and 0 here, so such a series is skipped.
                // In the library, Minimum and Maximum start as NaN and scale to the data.
                if (area == null || s.Points.Count < 2 || area.AxisX.Maximum <= area.AxisX.Minimum || area.AxisY.Maximum <= area.AxisY.Minimum)
                {
                    continue;
                }
                PointF[] line = new PointF[s.Points.Count];
                for (int i = 0; i < line.Length; i++)
                {
                    line[i] = new PointF(
                        (float)((s.Points[i].X - area.AxisX.Minimum) / (area.AxisX.Maximum - area.AxisX.Minimum) * (Width - 1)),
                        (float)((area.AxisY.Maximum - s.Points[i].Y) / (area.AxisY.Maximum - area.AxisY.Minimum) * (Height - 1)));
                }
                // Every series gets the same colour, and no axes, labels, titles or markers are
                // drawn, unlike the library chart.
                using (Pen pen = new Pen(Color.SteelBlue, s.BorderWidth))
                {
                    e.Graphics.DrawLines(pen, line);
                }
            }
        }
    }

    public class ChartAreaCollection : List<ChartArea>
    {
        public ChartArea Add(string name)
        {
            ChartArea area = new ChartArea { Name = name };
            Add(area);
            return area;
        }

        public string NextUniqueName()
        {
            int n = 1;
            while (Exists(a => a.Name == "ChartArea" + n))
            {
                n++;
            }
            return "ChartArea" + n;
        }
    }

    public class SeriesCollection : List<Series>
    {
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Cursor CursorX { get; } = new Cursor();
        public Cursor CursorY { get; } = new Cursor();
    }

    public class Axis
    {
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public AxisScaleView ScaleView { get; } = new AxisScaleView();
        public string Title { get; set; }
        public Font TitleFont { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
    }

    public class LabelStyle
    {
        public string Format { get; set; }
        public Font Font { get; set; }
    }

    public class AxisScaleView
    {
        public bool Zoomable { get; set; }
    }

    public class Cursor
    {
        public bool AutoScroll { get; set; }
        /// <summary>
        /// Only stored: in this stub, selecting, scrolling or zooming the chart does nothing.
        /// </summary>
        public bool IsUserSelectionEnabled { get; set; }
    }

    public class Series
    {
        public Series(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int BorderWidth { get; set; } = 1;
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        /// <summary>
        /// Pairs the n-th x value with the n-th value of the first y list.
        /// </summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            Clear();
            IEnumerator y = yValues[0].GetEnumerator();
            foreach (object x in xValue)
            {
                y.MoveNext();
                Add(new DataPoint { X = Convert.ToDouble(x), Y = Convert.ToDouble(y.Current) });
            }
        }
    }
}
