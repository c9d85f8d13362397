/*
 * Models a wall segment next to an opening whose strength and stiffness come from the steel
 * profiles of a linked csiAperturaMuro. init resolves that opening through the Link name. It then
 * copies the section's Iy and Wely and the steel's Es and fyk into the record as J, W, E and fyk.
 * calcKa, calcMe and calcVt derive stiffness and moments from those stored values and the segment
 * height. The stored force F, together with the base class's De and Du, defines a linear-then-flat
 * force-displacement curve, and add creates, fills and registers a new segment for a given wall
 * and opening.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiSettoApertura : csiSetto
    {
        /// <summary>
        /// Cached opening; checkMateriali and calcKa look it up again whenever it is null.
        /// </summary>
        public csiAperturaMuro ape;

        /// <summary>
        /// Unlike the other constructors, this one does not call init, so ape stays null until
        /// checkMateriali or calcKa looks it up.
        /// </summary>
        public csiSettoApertura(csiComponent component) : base(component, 0) { }

        public csiSettoApertura(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiSettoApertura(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            ape = getApertura();
            checkMateriali();
        }

        public override string objectName()
        {
            return "SettoApertura";
        }

        public override string objectListName()
        {
            return "SettiApertura";
        }

        /// <summary>
        /// Type code 566 is also the one add uses to fetch the template object.
        /// </summary>
        public override int csiType()
        {
            return 566;
        }
        public override int getIcon(int mode)
        {
            return 1199;
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            return objectName() + "." + Nome;
        }

        /// <summary>
        /// Resolves the opening from the Link name through csiObjectLink and casts the result to an
        /// opening.
        /// </summary>
        public csiAperturaMuro getApertura()
        {
            return (csiAperturaMuro)csiObjectLink.getCsiObjectByName(component, this.Link);
        }

        /// <summary>
        /// Copies section and steel values into the record, so the read-only J, W, E and fyk
        /// properties follow the opening's current profile and steel grade. If either lookup
        /// returns null, that pair keeps its previous values.
        /// </summary>
        public void checkMateriali()
        {
            if (ape == null)
            {
                ape = getApertura();
            }
            if (ape != null)
            {
                // From the profile named on the opening, Iy is stored as J and Wely as W.
                csiTipologia tip = component.getTipologia(ape.Profilato, true);
                if (tip != null)
                {
                    double J = tip.getParameter("Iy");
                    double W = tip.getParameter("Wely");

                    setVarD("J", J);
                    setVarD("W", W);
                }
                // Looks up the steel grade in the Acciai.Carpenteria table; Es is stored as E and
                // fyk under the same name.
                csiTipo mat = component.getTipo("Acciai.Carpenteria", ape.Acciaio);
                if (mat != null)
                {
                    double E = mat.getParameter("Es");
                    double fyk = mat.getParameter("fyk");

                    setVarD("E", E);
                    setVarD("fyk", fyk);
                }

            }
        }

        /// <summary>
        /// Computes 12EJ/H³ multiplied by 2 and by the number of profiles. E/10 converts MPa to
        /// kN/cm², H*100 converts m to cm, and the final *100 converts kN/cm to kN/m. Example: E
        /// 210000, J 1000, H 2 and one profile give 12*21000*2*1000/200³ = 63 kN/cm, which becomes
        /// 6300.
        /// </summary>
        public override double calcKa()
        {
            double ka = 0;
            this.checkMateriali();
            // Returns 0 when H or J is zero, before any division; the test runs after
            // checkMateriali, so J has already been refreshed.
            if (this.H == 0 || J == 0)
            {
                return ka;
            }
            double E = this.E / 10;

            if (ape == null)
            {
                ape = getApertura();
            }
            if (ape != null)
            {
                ka = 12.0 * E * 2 * ape.numProfilati * J / Math.Pow(this.H * 100, 3) * 100;
            }

            return ka;
        }

        /// <summary>
        /// Scales the calcMe moment by 1000 and E and H by 100, computes Mu*H²/(6EJ), then
        /// multiplies by ten times calcKa and divides by 1000.
        /// </summary>
        public override double calcVt()
        {
            double Mu = calcMe() * 1000;
            double E = this.E * 100;
            double H = this.H * 100;
            double Vt = Mu * H * H / (6 * E * J);
            double ka = calcKa() * 10;

            return Vt * ka / 1000;
        }

        public override double getVu()
        {
            return F;
        }

        /// <summary>
        /// Force-displacement curve: linear up to De, constant F between De and Du, and 0 beyond
        /// Du. Example with F 50, De 5 and Du 7.5: delta 2 gives 20, delta 6 gives 50 and delta 8
        /// gives 0. De and Du are recomputed on every call.
        /// </summary>
        public override double getV(double delta)
        {
            if (delta > Du)
            {
                return 0;
            }
            else if (delta >= De && delta <= Du)
            {
                return F;
            }
            else
            {
                return F / De * delta;
            }
        }
        /// <summary>
        /// Design elastic moment fyk*W/gamma, where gamma is the project's GammaFe; multiplying by
        /// 100 and dividing by 1000 turns N/mm² times cm³ into kN·cm. Example: fyk 235, W 100 and
        /// gamma 1.05 give about 2238.
        /// </summary>
        public double calcMe()
        {
            double gamma = csiParser.resolveD(this.component, "ProgettoAperturaVani.GammaFe");
            return this.fyk * 100 * W / gamma / 1000;
        }

        /// <summary>
        /// Returns the same curve as getV as its corner points (0,0), (De,F) and (Du,F); the drop
        /// to 0 beyond Du is not included.
        /// </summary>
        public override List<point2D> getVdPoints()
        {
            return new List<point2D>()
            {
                new point2D(0, 0),
                new point2D(De, F),
                new point2D(Du, F),
            };
        }

        /// <summary>
        /// Builds the segment from the type-566 template. A new data row is created first, then
        /// setDefault writes the template values and a default name. That name is replaced by one
        /// prefixed with the wall name and "-", then the wall, L, H and the link to the opening are
        /// set before the segment is registered with the component.
        /// </summary>
        public static csiSettoApertura add(csiComponent component, csiMuro muro, double x, double L, double H, csiAperturaMuro ape)
        {
            csiSettoApertura setto = (csiSettoApertura)component.getObject(566, 0);
            setto.createDataRow();
            setto.setDefault();
            setto.Nome = component.getNextName(566, muro.Nome + "-");
            setto.Muro = muro.Nome;
            setto.setVar("L", L);
            setto.setVar("H", H);
            setto.Link = ape.getLinkName();

            component.addNewObject(setto);
            return setto;
        }

        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Lunghezza del setto")]
        [System.ComponentModel.Category(catGeometria)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L { get { return getVarD("L"); } }

        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Altezza del setto")]
        [System.ComponentModel.Category(catGeometria)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H { get { return getVarD("H"); } }

        /// <summary>
        /// Takes the wall's Spessore divided by 100 and stores it as t on each read; A multiplies
        /// this value by L.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Spessore del setto")]
        [System.ComponentModel.Category(catGeometria)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double t { get { return setVarD("t", this.getMuro().Spessore / 100); } }

        [SdM(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.Description("Area in pianta del setto")]
        [System.ComponentModel.Category(catGeometria)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double A { get { return setVarD("A", this.L * this.t); } }

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Carico sul muro")]
        [System.ComponentModel.Category(catCarichi)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q { get { return getVarD("Q"); } }

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Peso della fascia di piano")]
        [System.ComponentModel.Category(catCarichi)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double P { get { return getVarD("P"); } }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [System.ComponentModel.Description("Modulo di elasticità normale")]
        [System.ComponentModel.Category(catProfilati)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E
        {
            get { return getVarD("E"); }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.Description("Tensione di snervamento dell'acciaio")]
        [System.ComponentModel.Category(catProfilati)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fyk
        {
            get { return getVarD("fyk"); }
        }

        [SdM(uSdM.cm4, uSdM.cm4)]
        [System.ComponentModel.Description("Momento di interzia")]
        [System.ComponentModel.Category(catProfilati)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double J { get { return getVarD("J"); } }

        [SdM(uSdM.cm3, uSdM.cm3)]
        [System.ComponentModel.Description("Modulo elastico")]
        [System.ComponentModel.Category(catProfilati)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double W { get { return getVarD("W"); } }

        /// <summary>
        /// Read-only here; getVu, getV, getVdPoints and, through getVu, the base class's De all use
        /// this value.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Forza resistente")]
        [System.ComponentModel.Category(catResistenza)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double F { get { return getVarD("F"); } }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento elastico")]
        [System.ComponentModel.Category(catResistenza)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Me { get { return getVarD("Me"); } }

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
                return null;
            }
        }

    }

}
