// Stand-in for classic LiveCharts (LiveCharts, LiveCharts.Defaults, LiveCharts.Geared and the
// LiveCharts.Wpf series/axis objects): plain holders of the data and settings that the charts draw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using LiveCharts.Wpf;

namespace LiveCharts
{
    /// <summary>Values of a series; enumerating gives a copy, and any change is announced.</summary>
    public interface IChartValues : IEnumerable, INotifyCollectionChanged
    {
    }

    public class SeriesCollection : ObservableCollection<Series> { }

    public class AxesCollection : ObservableCollection<Axis> { }

    public enum LegendLocation { None, Top, Bottom, Left, Right }

    /// <summary>Raised on any change of values or visibility, so that the charts redraw.</summary>
    internal static class ChartChanges
    {
        /// <summary>
        /// This is one static event shared by every chart, so a change to any series, section or
        /// values list repaints each CartesianChart, not only the chart that shows it.
        /// </summary>
        public static event EventHandler Any;
        public static void Raise() => Any?.Invoke(null, EventArgs.Empty);
    }
}

namespace LiveCharts.Defaults
{
    public class DateTimePoint
    {
        public DateTimePoint() { }
        public DateTimePoint(DateTime dateTime, double value) { DateTime = dateTime; Value = value; }
        public DateTime DateTime { get; set; }
        public double Value { get; set; }
    }

    public class ObservablePoint
    {
        public ObservablePoint() { }
        public ObservablePoint(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace LiveCharts.Geared
{
    public enum Quality { Low, Medium, High, Highest }

    /// <summary>A list that a pool thread may fill while the screen reads it (every access is locked).</summary>
    public class GearedValues<T> : IList<T>, IChartValues
    {
        readonly List<T> items = new List<T>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Quality is kept only so that WithQuality can be chained, and nothing reads it when
        /// drawing.
        /// </summary>
        public Quality Quality { get; set; }

        public GearedValues<T> WithQuality(Quality quality)
        {
            Quality = quality;
            return this;
        }

        public T this[int index]
        {
            get { lock (items) return items[index]; }
            set { lock (items) items[index] = value; Changed(); }
        }

        public int Count { get { lock (items) return items.Count; } }
        public bool IsReadOnly => false;

        public void Add(T item) { lock (items) items.Add(item); Changed(); }
        public void Insert(int index, T item) { lock (items) items.Insert(index, item); Changed(); }
        public void RemoveAt(int index) { lock (items) items.RemoveAt(index); Changed(); }
        public void Clear() { lock (items) items.Clear(); Changed(); }

        public bool Remove(T item)
        {
            bool removed;
            lock (items) removed = items.Remove(item);
            if (removed) Changed();
            return removed;
        }

        public bool Contains(T item) { lock (items) return items.Contains(item); }
        public int IndexOf(T item) { lock (items) return items.IndexOf(item); }
        public void CopyTo(T[] array, int index) { lock (items) items.CopyTo(array, index); }
        public IEnumerator<T> GetEnumerator() { lock (items) return items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        void Changed()
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            ChartChanges.Raise();
        }
    }

    /// <summary>
    /// This class adds nothing to Series, so it is drawn as the same polyline as any other series.
    /// </summary>
    public class GLineSeries : Series { }
}

namespace LiveCharts.Wpf
{
    public class Series
    {
        Visibility visibility;

        public IChartValues Values { get; set; }
        public string Title { get; set; }
        public object Tag { get; set; }
        public Brush Stroke { get; set; }
        public Brush Fill { get; set; }

        public Visibility Visibility
        {
            get => visibility;
            set { visibility = value; ChartChanges.Raise(); }
        }
    }

    public class Separator
    {
        public Brush Stroke { get; set; }
    }

    public class Axis
    {
        public Brush Foreground { get; set; }
        public double MinValue { get; set; } = double.NaN;
        public double MaxValue { get; set; } = double.NaN;
        public Separator Separator { get; set; }
        public SectionsCollection Sections { get; set; } = new SectionsCollection();
        public Func<double, string> LabelFormatter { get; set; }
    }

    public class AxisSection
    {
        Visibility visibility;

        public double Value { get; set; }
        public double SectionWidth { get; set; }
        public string Label { get; set; }
        public Brush Stroke { get; set; }
        public Brush Fill { get; set; }

        public Visibility Visibility
        {
            get => visibility;
            set { visibility = value; ChartChanges.Raise(); }
        }
    }

    public class SectionsCollection : ObservableCollection<AxisSection> { }
}
