// Stand-in for the Google Analytics plug-in's event builder.
public class EventHitBuilder {
	public string category { get; private set; }
	public string action { get; private set; }
	public long value { get; private set; }

	public EventHitBuilder SetEventCategory(string eventCategory) {
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction) {
		action = eventAction;
		return this;
	}

	public EventHitBuilder SetEventValue(long eventValue) {
		value = eventValue;
		return this;
	}
}
