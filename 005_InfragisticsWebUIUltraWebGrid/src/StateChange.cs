namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Collections;

	/// <summary>
	/// One change the client made to the grid, posted back as a &lt;StateChange&gt; element:
	/// what changed (Type), where (Level, an index path) and to what (Value). OldValue, Applied
	/// and Tag are kept on the server between the apply pass and the event pass.
	/// </summary>
	public class StateChange
	{
		private string type = "", level = "", value;
		private bool fireEvent = true;

		public string Type { get { return type; } set { type = value; } }
		public string Level { get { return level; } set { level = value; } }
		public string Value { get { return value; } set { this.value = value; } }
		public object OldValue { get; set; }
		public bool Applied { get; set; }
		/// <summary>False when the change is to be applied without raising its event.</summary>
		public bool FireEvent { get { return fireEvent; } set { fireEvent = value; } }
		public object Tag { get; set; }
	}

	/// <summary>The changes of one post-back, in the order the client made them.</summary>
	public class StateChanges : IEnumerable
	{
		private ArrayList list = new ArrayList();
		public int Count { get { return list.Count; } }
		public StateChange this[int index] { get { return (StateChange)list[index]; } }
		public void Add(StateChange change) { list.Add(change); }
		public void Clear() { list.Clear(); }
		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
	}
}
