/*
 * Pairs a chart view with an integer mode as a small value type that is copied on assignment.
 */
namespace selbeZa
{
    public struct zenlelixChartMode
    {
        public IEdsChartView chartView;
        public int mode;

        public zenlelixChartMode(IEdsChartView chartView, int mode)
        {
            this.chartView = chartView;
            this.mode = mode;
        }
    }
}
