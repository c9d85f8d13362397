/*
 * Defines the base wall-segment element of the building model. Each instance is stored in a
 * component record and reads and writes its values through getVarS, getVarD and setVar. It is tied
 * to a wall (type 401) by its Muro name and to a floor (type 400) by its Piano name. Subclasses
 * override the hooks that return zero here to supply stiffness, resistance and force-displacement
 * values. The base class then turns the subclass's ultimate force and the stored stiffness K into
 * elastic and ultimate displacements.
 */
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiSetto : csiBuildingElement
    {
        /// <summary>
        /// Category labels group the properties in the property grid, and the leading letter fixes
        /// their order there.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catGeometria = "B) Geometria";
        public const string catCarichi = "C) Carichi";
        public const string catProfilati = "P) Profilati";
        public const string catRigidezza = "K) Rigidezza";
        public const string catResistenza = "R) Resistenza";
        public const string catRisultati = "S) Risultati";

        public csiSetto(csiComponent component) : base(component, 0) { }

        public csiSetto(csiComponent component, int index) : base(component, index) { }

        public csiSetto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        /// <summary>
        /// Starts from the base defaults, then copies the values of the component's template object
        /// for this type and takes the next free name; csiType is supplied by the subclass.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            this.Nome = component.getNextName(csiType(), "");
        }

        /// <summary>
        /// Refills the static wall list from the Nome values of type-401 objects. Because the list
        /// is static, the most recent init of any segment decides what every segment's Muro
        /// dropdown offers.
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofMuri = component.fillStringList(_ListofMuri, 401, "Nome", false);
        }

        /// <summary>
        /// Parent type 400 and the relation pair below link a segment to its floor: the segment's
        /// Piano field matches the parent's Nome, the same test isInPiano applies.
        /// </summary>
        public override int csiParent()
        {
            return 400;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }

        public override int getIcon(int mode)
        {
            return 128;
        }

        /// <summary>
        /// Uses an exact, case-sensitive string comparison of the floor's Nome against Piano.
        /// </summary>
        public override bool isInPiano(csiObject piano)
        {
            return piano.getVarS("Nome").Equals(Piano);
        }

        /// <summary>
        /// Ductility factor shared by all segments: Du is De times this value, so 5 mm elastic
        /// gives 7.5 mm ultimate.
        /// </summary>
        public static double mu = 1.5;

        /// <summary>
        /// These default hooks return 0, and getVdPoints returns null, until a subclass overrides
        /// them; De depends on the override of getVu.
        /// </summary>
        public virtual double calcKm(double cm, double fc, double rf)
        {
            return 0;
        }

        public virtual double calcKa()
        {
            return 0;
        }

        public virtual double calcVt()
        {
            return 0;
        }

        public virtual double getV(double delta)
        {
            return 0;
        }

        public virtual double calcMu()
        {
            return 0;
        }

        public virtual double getVu()
        {
            return 0;
        }

        public virtual List<point2D> getVdPoints()
        {
            return null;
        }

        /// <summary>
        /// Looks up the type-401 object whose Nome equals Muro; getTipologia checks the result for
        /// null before using it.
        /// </summary>
        public csiMuro getMuro()
        {
            return (csiMuro)component.getObject(401, "Nome", Muro);
        }

        public override csiTipologia getTipologia()
        {
            csiMuro muro = getMuro();
            if (muro != null)
            {
                return muro.getTipologia();
            }
            return null;
        }

        /// <summary>
        /// Gives the Muro property a dropdown of wall names taken from _ListofMuri. Because the
        /// list is exclusive, only listed names can be chosen; any other property using this
        /// converter gets no list.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Muro"))
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofMuri);
                }
                else
                {
                    return null;
                }
            }
        }

        [System.ComponentModel.Description("Muro")]
        [System.ComponentModel.Category(catGenerale)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Muro
        {
            get { return getVarS("Muro"); }
            set { setVar("Muro", value); }
        }

        [System.ComponentModel.Description("Piano")]
        [System.ComponentModel.Category(catGenerale)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Piano
        {
            get { return getVarS("Piano"); }
            set { setVar("Piano", value); }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [System.ComponentModel.Description("Angolo")]
        [System.ComponentModel.Category(catGeometria)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double alfa { get { return getVarD("alfa"); } }

        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [System.ComponentModel.Description("Rigidezza")]
        [System.ComponentModel.Category(catRigidezza)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double K { get { return getVarD("K"); } }

        /// <summary>
        /// Recomputed from getVu and K on every read and written back into the record, so reading
        /// De also refreshes the stored value.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.Description("Spostamento elastico")]
        [System.ComponentModel.Category(catResistenza)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double De {
            get {
                double delta = 0;
                // A stiffness of zero or less leaves De at 0 rather than dividing by it. Example:
                // Vu 50 kN and K 10000 kN/m give 50/10000*1000 = 5 mm.
                if (K > 0)
                {
                    delta = getVu() / K * 1000;
                }
                return setVarD("De", delta);
            }
        }

        /// <summary>
        /// Reads De, so each read stores a fresh De as well as Du.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.Description("Spostamento ultimo")]
        [System.ComponentModel.Category(catResistenza)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Du { get { return setVarD("Du", De * mu); } }

        /// <summary>
        /// Shared by every segment and null until init first runs.
        /// </summary>
        public static string[] _ListofMuri = null;
    }
}
