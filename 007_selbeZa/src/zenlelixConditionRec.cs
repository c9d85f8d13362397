/*
 * A record of type 244 that holds four string variables: a condition name, a link, a variable name
 * and its value. The static add builds a record from start to finish. It creates the data row,
 * applies defaults, fills the four fields, registers the record with the component and returns it.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class zenlelixConditionRec : zenlelixObject
	{
		#region COSTRUTTORI
		public zenlelixConditionRec(zenlelixComponent component):base(component, 0) { }
		public zenlelixConditionRec(zenlelixComponent component, int index):base(component, index) { init(); }
		public zenlelixConditionRec(zenlelixComponent component, int index, bool bInit):base(component, index) { 
			if (bInit) init();
		}
		#endregion

		#region METODI-VIRTUALI
		public override void setDefault() {
			base.setDefault();
		}
		public override void init() {
			base.init();
		}
		public override string objectName() { return "ConditionRec"; }
		public override string objectListName() { return "Registrazioni"; }
		public override int zenlelixType() { return 244; }
		public override int getIcon(int mode) { return zenlelixIcons.Condition; }
		#endregion
		#region METODI
		public static zenlelixConditionRec add(zenlelixComponent component, string _condizione, string _link, string _var, string _value) {
			zenlelixConditionRec rec = new zenlelixConditionRec(component);
			// createDataRow runs before setDefault and before the setters. csiVanoScala.add and
			// newGraphObject use the same order.
			rec.createDataRow();
			rec.setDefault();
			rec.Condizione = _condizione;
			rec.Link = _link;
			rec.var = _var;
			// The argument _value fills the property named value. Inside that property's setter,
			// value is the C# implicit setter argument and not the property.
			rec.value = _value;
			component.addNewObject(rec);
			return rec;
		}
		#endregion

		#region PROPRIETA
		public string Condizione {
			get { return getVarS("Condizione"); }
			set { setVar("Condizione", value); }
		}
		[Browsable(true)]
		public string Link {
			get { return getVarS("Link"); }
			set { setVar("Link", value); }
		}
		public string var {
			get { return getVarS("var"); }
			set { setVar("var", value); }
		}
		public string value {
			get { return getVarS("value"); }
			set { setVar("value", value); }
		}
		#endregion
	}
}
