/*
 * Holds chart data as plain containers: a csiChartData carries titles, axis log flags, an X range
 * and a list of csiSeriesDataChart, and each series owns its own list of csiPointDataChart x/y
 * pairs. Callers build a series, fill it through addPoint, then attach it with addSeries. Neither
 * class validates, sorts or deduplicates points or series.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiPointDataChart
    {
        public double x;
        public double y;

        public csiPointDataChart(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }
    public class csiSeriesDataChart
    {
        public String Nome;
        public String AxisX;
        public String AxisY;
        public csiChartType type;
        public List<csiPointDataChart> Points;

        public csiSeriesDataChart(String Nome, String AxisX, String AxisY, csiChartType type)
        {
            this.Nome = Nome;
            this.AxisX = AxisX;
            this.AxisY = AxisY;
            this.type = type;
            // Points is created here, so addPoint works right after construction and a new series
            // starts empty rather than null.
            Points = new List<csiPointDataChart>();
        }
        public void addPoint(double x, double y)
        {
            this.Points.Add(new csiPointDataChart(x, y));
        }
    }
    /// <summary>
    /// Classe che contiene i dati che riguardano un grafico
    /// </summary>
    [Serializable]
    public class csiChartData
    {
        public bool bAxisXLog;
        public bool bAxisYLog;
        public String Title;
        public String AsseXTitle = "";
        public String AsseYTitle = "";
        public double minX;
        public double maxX;
        public List<csiSeriesDataChart> Series;

        public csiChartData()
        {
            // Series starts empty, while minX and maxX start at 0 and are not derived from the
            // points that get added.
            Series = new List<csiSeriesDataChart>();

        }
        public void addSeries(csiSeriesDataChart serie)
        {
            this.Series.Add(serie);
        }
    }
}
