/*
 * A taxonomy item identified by a dotted code, whose hierarchy level is the number of dots in that
 * code. Setting a non-empty code or inserting the item re-sorts every object of the same type with
 * SortCodeTaxonomyItem, renumbers their Pos from 1, and then refreshes groupings through
 * csiWp.updateRaggruppamenti. Action 99 naming "Codice" only re-sorts. Subclasses supply level
 * variables, a position variable and level icons through virtual hooks that are empty here.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
namespace selbeZa
{
	public class csiCodeTaxonomyItem : csiTaxonomyItem, IEdsTreeObject
	{
		public csiCodeTaxonomyItem(csiComponent component)
			: base(component)
		{
		}
		public csiCodeTaxonomyItem(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}
		public csiCodeTaxonomyItem(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
				init();
		}
		
		/// <summary>
		/// Collects the component's objects of ot_type and sorts them, then writes Pos as 1..n in
		/// sorted order; a null list leaves everything untouched, and the cast throws if any object
		/// is not a csiCodeTaxonomyItem.
		/// </summary>
		public static void sort(csiComponent component, int ot_type)
		{
			csiObject[] objs = component.getObjects(ot_type);
			if (Object.Equals(objs, null)) return;
			List<csiCodeTaxonomyItem> lst = new List<csiCodeTaxonomyItem>();
			foreach (csiObject obj in objs)
				lst.Add((csiCodeTaxonomyItem)obj);
			lst.Sort(new SortCodeTaxonomyItem());
			objs = lst.ToArray();
			int pos = 1;
			foreach (csiObject obj in objs)
				obj.Pos = pos++;
		}
		/// <summary>
		/// Example: "01.02.03" splits into three parts and gives level 2, while "01" gives level 0.
		/// </summary>
		public override int getLevel(string code)
		{
			String[] cc = code.Split('.');
			if ((cc != null)&&(cc.Length>0))
                return cc.Length-1;
			return 0;
		}
		public void OnChangeCodice()
		{
			sort(component, csiType());
			csiWp.updateRaggruppamenti(component, csiType());
		}

		[Description("Codice")]
		[Category("A) Generale")]
		[Position(1, 1)]
		public string Codice {
			get {
				string cod = this.getVarS("Codice");
				return cod;
			}
			set {
				// The value is stored before re-sorting so the sort sees the new code; an empty
				// code is stored but triggers no re-sort or grouping update.
				this.setVar("Codice", value);
                if (!value.Equals(""))
					OnChangeCodice();
			}
		}
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Indica se è un raggruppamento")]
		[Category("A) Generale")]
		[Position(-1, 2)]
		public bool Raggruppamento {
			get {
				return this.getVarB("Raggruppamento");
			}
			set {
				this.setVar("Raggruppamento", value);
			}
		}

		public override void onAfterInsert(string mode)
		{
            sort(component, csiType());
			csiWp.updateRaggruppamenti(component, csiType());
		}
		public virtual string[] getVarsLevel()
		{
			return null;
		}
		public virtual string getVarPos()
		{
			return "";
		}
		public virtual int[] getIconsLevel()
		{
			return null;
		}
		/// <summary>
		/// Gives this object position pos and numbers the others upward from 1, skipping pos, in
		/// getObjects order, writing into the variable named by getVarPos. The counter also
		/// advances on this object, so with three objects, this one second and pos 2, the result is
		/// 1, 2, 4.
		/// </summary>
		public void reOrder(int pos)
		{
			string varpos = getVarPos();
			csiObject[] objs = component.getObjects(csiType());
			if(Object.Equals(objs,null)==false)
			{
				int k=1;
				for(int i=1;i<=objs.Length;i++)
				{
					if(k==pos)
						k++;
					if(objs[i-1].ID==ID)
						objs[i-1].setVar(varpos,pos);
					else
						objs[i-1].setVar(varpos,k);
					k++;
				}
			}
		}
		/// <summary>
		/// Only action 99 with param3 "Codice" is handled here, re-sorting without the grouping
		/// refresh and returning true; everything else returns false.
		/// </summary>
		public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			if (action == 99)
			{
				if (param3.Equals("Codice"))
				{
					sort(component, csiType());
					return true;
				}
			}
			return false;
		}
	}

}
