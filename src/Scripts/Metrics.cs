/*
 * Keeps a list of id/value counters keyed by MetricType. GetMetric creates a zero-valued entry on
 * first lookup, so every getter, setter and updater works even for a metric that has never been
 * recorded, and each one guards against NaN.
 */
using System.Collections.Generic;

[System.Serializable]
public class Metric
{
	public int id;
	public double value;

	public Metric() { }

	public Metric(int id, double initialValue = 0.0f)
	{
		this.id = id;
		this.value = initialValue;
	}

	public void SetValue(double newValue)
	{
		value = newValue;
	}

	public void UpdateAmount(double amount)
	{
		value = value + amount;
	}
}



[System.Serializable]
public class Metrics
{
	public List<Metric> metrics = new List<Metric>();

    //Default Constructor (required for Player())
    public Metrics()
    {
    }

    //Find metric in list with correct ID
    public Metric GetMetric(MetricType type)
    {	
    	int id = (int)type;
    	// Linear search by id. GetMetric only adds a new entry after a failed lookup, so it never
    	// creates a second entry for the same id.
    	Metric metric = this.metrics.Find(m => m.id == id);

    	//create metric if it does not already exist
    	if (metric == null)
    	{
    		metric = new Metric(id);
    		this.metrics.Add(metric);
    	}

    	return metric;
    }

    public string GetMetricDesc(MetricType type)
    {
    	switch (type) {

            case MetricType.critsLanded:
                return "Crits Landed";
            case MetricType.critsTaken:
                return "Crits Taken";

            default: return "";
        }
    }

    public double GetMetricValue(MetricType type)
    {
    	Metric metric = GetMetric(type);

    	// A NaN already stored is overwritten with 1 in the list itself, so the repair persists
    	// for later reads.
    	if (System.Double.IsNaN(metric.value))
    	{
    		metric.value = 1;
    	}

    	return metric.value;
    }

    public void SetMetricValue(MetricType type, double valueToSet)
    {
    	if (System.Double.IsNaN(valueToSet))
    	{
    		return;
    	}

    	Metric metric = GetMetric(type);
    	metric.SetValue(valueToSet);
    }

    public double UpdateMetric(MetricType type, double amountChange = 1)
    {
    	Metric metric = GetMetric(type);

    	// A NaN change is ignored and the stored value is returned unchanged, so one bad input
    	// cannot turn the running total into NaN.
    	if (System.Double.IsNaN(amountChange))
    	{
    		return metric.value;
    	}

    	metric.UpdateAmount(amountChange);

    	return metric.value;

    }
}
