// Stand-in for the calculation-network interfaces of the never-shipped assemblies
// (Infragistics.WebUI.CalcEngine): what a grid column hands a calc manager. No calc manager
// ships with the program, so nothing implements IUltraCalcManager here.
namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>A value that a formula can refer to.</summary>
	public interface IUltraCalcReference { }

	/// <summary>A control that takes part in a calculation network.</summary>
	public interface IUltraCalcParticipant { }

	/// <summary>Keeps the references of a calculation network.</summary>
	public interface IUltraCalcManager
	{
		void AddReference(IUltraCalcReference reference);
		void RemoveReference(IUltraCalcReference reference);
	}

	/// <summary>An object that carries a formula.</summary>
	public interface IFormulaProvider
	{
		IUltraCalcParticipant Participant { get; }
		IUltraCalcReference Reference { get; }
		IUltraCalcManager CalcManager { get; }
	}

	/// <summary>A node of a reference tree: a reference with its child nodes.</summary>
	public class ReferenceNode
	{
		public ReferenceNode(IUltraCalcReference reference, ReferenceNode[] children, bool isLeaf)
		{
			Reference = reference;
			Children = children ?? new ReferenceNode[0];
			IsLeaf = isLeaf;
		}

		public IUltraCalcReference Reference { get; private set; }
		public ReferenceNode[] Children { get; private set; }
		public bool IsLeaf { get; private set; }
	}
}
