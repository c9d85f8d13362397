/*
 * Provides tree-ordered catalogue items. The base item finds its children and siblings by matching
 * a "parent" value of the form "type;id", and keeps a position among its siblings in posParent.
 * The coded subclass orders all items of its type by the SortCodeTaxonomyItem comparer and numbers
 * them consecutively in Pos. It re-sorts and refreshes the groupings whenever a non-empty Codice
 * is set or a new item is inserted. A code's tree depth is the number of dots it contains.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Security.Permissions;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiTaxonomyItem : csiObject
    {

        #region STATIC
        #endregion

        #region COSTRUTTORI
        public csiTaxonomyItem(csiComponent component) : base(component, 0)
        {

        }

        public csiTaxonomyItem(csiComponent component, int index) : base(component, index)
        {
			init();
        }
        public csiTaxonomyItem(csiComponent component, int index, bool bInit):base(component, index)
		{

			if (bInit)
			{
				init();
            }
		}

		#endregion

		#region OVERRIDE
		#endregion

		/// <summary>
		/// Positions start at 1, so a value of 0 or below means no position was assigned among
		/// siblings.
		/// </summary>
		public bool hasParent()
		{
			return this.posParent > 0;
		}

		public virtual int getLevel(string code)
        {
			return 0;
		}


        public csiObject[] getChildreen()
        {
			// Children are objects of the same type whose "parent" value is this type and this ID
			// joined by a semicolon, for example "500;12" for type 500 and ID 12.
			return this.component.getObjects(this.csiType(), "parent", this.csiType().ToString() + ";" + this.ID.ToString());
		}

        public csiObject[] getBrothers()
        {
			// Siblings are found with the same "type;id" pattern, using this item's own parent
			// value.
			return this.component.getObjects(this.csiType(), "parent", this.csiType().ToString() + ";" + this.parent);
		}

        public void move_first()
        {
			
        }
		
        public void move_down()
        {
           
		}
        public void move_up()
        {
            

		}
        public void move_last()
        {
			
		}

		public void moveToLastBrother()
		{
			// Starts at 1 and raises the value past each larger sibling position it meets.
			// Example: siblings 2, 5, 3 give 1→3, then 3→6, then no change, ending at 6.
			this.posParent = 1;
            var brothers = this.getBrothers();
            if (!object.Equals(brothers,null))
            {
                // Every sibling is cast to csiTaxonomyItem, so an object of another class in the
                // result throws InvalidCastException.
                foreach(csiTaxonomyItem b in brothers)
                {
                    var parentb = b.posParent;
                    if (this.posParent < parentb)
                        this.posParent = parentb + 1;
                }
            }
		}

		#region Proprieta
		[Browsable(false)]
		public int posParent
        {
			get { return getVarI("posParent"); }
			set { setVar("posParent", value); }
        }

		[Category("A) Generale")]
		[Description("Titolo")]
		[Position(2, 2)]
		public string Titolo 
		{
			get { return getVarS("Titolo"); }
			set { setVar("Titolo", value);  }
		}
		#endregion
	}

	public class csiCodeTaxonomyItem : csiTaxonomyItem, IEdsTreeObject
	{
		#region STATIC
		#endregion

		#region COSTRUTTORI
		public csiCodeTaxonomyItem(csiComponent component) : base(component, 0)
		{

		}

		public csiCodeTaxonomyItem(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiCodeTaxonomyItem(csiComponent component, int index, bool bInit) : base(component, index)
		{

			if (bInit)
			{
				init();
			}
		}

		#endregion

		public static void sort(csiComponent component, int ot_type)
		{
			// All objects of the given type are re-numbered together, not only the siblings under
			// one parent.
			var objs = component.getObjects(ot_type);
			if (object.Equals(objs, null))
				return;

			var lstObjsin = new List<csiCodeTaxonomyItem>();
			// Each object is cast to csiCodeTaxonomyItem, so the type must only contain coded
			// items.
			foreach (csiCodeTaxonomyItem o in objs)
				lstObjsin.Add(o);

			lstObjsin.Sort(new SortCodeTaxonomyItem());
			var objsout = lstObjsin.ToArray();
			objs = objsout;
			var count = 1;
			foreach (csiCodeTaxonomyItem o in objs)
				o.Pos = count++;
		}

		public override int getLevel(string code)
		{
			// Depth is the number of dots: "3.1.4" splits into three parts and gives level 2,
			// while a code with no dot gives 0.
			var oArray = code.Split('.');
			if (!object.Equals(oArray, null) && !object.Equals(oArray.Length, 0))
				return oArray.Length - 1;
            else
				return 0;
		}

		public void OnChangeCodice()
		{
			// Sorting runs before updateRaggruppamenti, so the groupings are rebuilt from the new
			// order.
			sort(component, csiType());
			csiWp.updateRaggruppamenti(component, csiType());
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

		public void reOrder(int pos)
		{
			// The variable name comes from getVarPos, which is empty here, so a subclass must
			// override it for the positions to land in a real field.
			var varname = this.getVarPos();
			var objs = component.getObjects(csiType());
			if (!object.Equals(objs, null))
			{
				var count = 1;
				// Walks the objects in the component's order. This object gets pos, while the
				// others take a running counter that starts at 1, steps over the value pos, and
				// also advances on this object's own slot.
				for (var i = 1; i <= objs.Length; i++)
				{
					if (count == pos)
						count++;
					if (objs[i-1].ID != ID)
						objs[i-1].setVar(varname, count);
					else
						objs[i-1].setVar(varname, pos);
					count += 1;
				}
			}
		}

		#region AGENTi INTELLIGENTI
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Only action 99 with "Codice" re-sorts. Every other action returns false without
			// reaching the base class.
			if (action == 99 && param3.Equals("Codice"))
			{
				sort(component, this.csiType());
				return true;
			}
			return false;
		}
		#endregion

        #region Proprieta
        [Category("A) Generale")]
		[Description("Codice")]
		[Position(1, 1)]
		public string Codice 
		{
			get { return getVarS("Codice"); }
			// Setting an empty code stores it without re-sorting, while any non-empty value
			// re-sorts the whole type and refreshes the groupings.
			set { setVar("Codice", value); if(!value.Equals("")) OnChangeCodice();  }
		}
		[Category("A) Generale")]
		[Description("Indica se è un raggruppamento")]
		[TypeConverter(typeof(edsBooleanConverter))]
		[Position(-1, 2)]
		public bool Raggruppamento
		{
			get { return getVarB("Raggruppamento"); }
			set { setVar("Raggruppamento", value); }
		}

		#endregion
	}
}
