/*
 * Defines a plant element that adds no properties of its own: objectName and the type code from
 * csiType identify it, and setDefault uses that code to find the component's template object and
 * copy its values. Its three category constants are not referenced here.
 */
namespace selbeZa
{
	public class csiDepDenitrificazione : csiElementoDep
	{
		#region Costanti
		public const string catAdduzione = "E) Adduzione";
		public const string catGriglia = "G) Griglia";
		public const string catVerifiche = "V) Verifiche";

		#endregion Costanti

		#region Public
		public csiTerritorio territorio;
		public csiObject impianto;
		public csiDepDenitrificazione(csiComponent component)
			: base(component)
		{
		}
		/// <summary>
		/// Only the index overloads call init; the single-argument constructor leaves
		/// initialisation to the caller.
		/// </summary>
		public csiDepDenitrificazione(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public csiDepDenitrificazione(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
			{
				init();
			}
		}

		public override void setDefault()
		{
			base.setDefault();
			// The base reset runs first, so values copied from the template object registered
			// under this type code overwrite it.
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
		}
		public override string objectName()
		{
			return "DepDenitrificazione";
		}

		public override int csiType()
		{
			return 287;
		}

		#endregion Public
		public override int getIcon(int mode)
		{
			return 292;
		}

	}
}
