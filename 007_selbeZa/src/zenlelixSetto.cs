/*
 * Models wall piers (setti) as elements of a structural component. For piers built from steel
 * profiles at a wall opening, it derives their stiffness, strength and an elastic-plastic
 * force-displacement curve. Values live in the element's variable store through getVarD and
 * setVarD, so several read-only properties recompute their value and write it back each time they
 * are read. zenlelixSetto holds the wall link, the shared list of wall names and zero-returning
 * defaults for the calculation methods, which zenlelixSettoApertura overrides. Its init must run
 * before the calculations so that the linked opening and the profile and steel values are loaded.
 */
using System;
using System.ComponentModel;
using Utility;

namespace selbeZa
{
    public class zenlelixSetto : zenlelixBuildingElement
    {
        public const string catGenerale = "A) Generale";
        public const string catGeometria = "B) Geometria";
        public const string catCarichi = "C) Carichi";
        public const string catProfilati = "P) Profilati";
        public const string catRigidezza = "K) Rigidezza";
        public const string catResistenza = "R) Resistenza";
        public const string catRisultati = "S) Risultati";
        
        /// <summary>
        /// Offers the names in _ListofMuri as the only allowed choices for the Muro property; for
        /// any other property, such as Piano, it supplies no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            // Restituisce i valori della combo
            public override StandardValuesCollection GetStandardValues(
                        ITypeDescriptorContext context)
            {
                // _ListofMuri is static and filled by init, so the list is shared by every pier
                // and stays null until init has run once.
                if (context.PropertyDescriptor.Name.Equals("Muro")) return new StandardValuesCollection(_ListofMuri);
                return null;
            }
        }
        /// <summary>
        /// Ductility ratio shared by all piers: Du is De times this value, so with the default 1.5
        /// an elastic displacement of 2 mm gives an ultimate one of 3 mm.
        /// </summary>
        public static double mu = 1.5d;

        #region Properties

        [Description("Muro")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Muro
        {
            get { return getVarS("Muro"); }
            set { setVar("Muro", value); }
        }

        [Description("Piano")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Piano
        {
            get { return getVarS("Piano"); }
            set { setVar("Piano", value); }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Angolo")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double alfa => getVarD("alfa");
      
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Description("Rigidezza")]
        [Category(catRigidezza)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double K
        {
            get { return getVarD("K"); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [Description("Spostamento elastico")]
        [Category(catResistenza)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double De
        {
            // Elastic displacement in mm is the ultimate shear divided by the stiffness, times
            // 1000 to turn m into mm. With getVu() = 20 kN and K = 10000 kN/m it gives 0.002 m,
            // i.e. 2 mm. When K is zero or negative the result is 0. Each read stores the value
            // under De.
            get
            {
                double temp = 0.0d;
                if (K > 0) temp = getVu() / K*1000d;
                return setVarD(nameof(De), temp);
            }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [Description("Spostamento ultimo")]
        [Category(catResistenza)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Du
        {
            get
            {
                return setVarD(nameof(Du), De * mu);
            }
        }



        #endregion

        #region static
        /// <summary>
        /// Filled by init with the Nome values of type-401 objects.
        /// </summary>
        public static string[] _ListofMuri = null;
        #endregion

        public zenlelixSetto(zenlelixComponent component) : base(component, 0) { }
        public zenlelixSetto(zenlelixComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this overload, with bInit true, runs init here; the others leave it to the caller.
        /// </summary>
        public zenlelixSetto(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Copies the fields of the component's object of this type, then gives this element the
        /// next free name for the type.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }
        public override void init()
        {
            base.init();
            // Refreshes the shared static list, so initialising any pier updates the combo for all
            // of them.
            _ListofMuri = component.fillStringList(_ListofMuri, 401, "Nome", false);
        }
        public override int zenlelixParent()
        {
            return 400;
        }

        public override string[] zenlelixParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }
        public override int getIcon(int mode)
        {
            return 128;
        }

        /// <summary>
        /// A pier belongs to a floor when the floor's Nome equals the pier's Piano text exactly.
        /// </summary>
        public override bool isInPiano(zenlelixObject piano)
        {
            return piano.getVarS("Nome").Equals(Piano);
        }
        /// <summary>
        /// These defaults return zero or null, so a pier type that does not override them
        /// contributes nothing to stiffness or strength.
        /// </summary>
        public virtual double calcKm(double cm, double fc, double rf) { return 0.0d; }
        public virtual double calcKa() { return 0.0d; }
        public virtual double calcVt() { return 0.0d;}
        public virtual double getV(double delta) { return 0.0d; }
        public virtual double calcMu() { return 0.0d; }
        public virtual double getVu() { return 0.0d; }
        public virtual System.Collections.Generic.List<point2D> getVdPoints() { return null; }
        /// <summary>
        /// Finds the type-401 object whose Nome equals Muro; the cast assumes that object is a
        /// zenlelixMuro.
        /// </summary>
        public zenlelixMuro getMuro()
        {
            return (zenlelixMuro)component.getObject(401, "Nome", Muro);
        }
        public override zenlelixTipologia getTipologia()
        {
            // The pier has no typology of its own and reports that of its wall, or null when the
            // wall is not found.
            zenlelixMuro muro = getMuro();
            if (muro != null) return muro.getTipologia();
            return null;
        }
    }
    public class zenlelixSettoApertura : zenlelixSetto
    {
        /// <summary>
        /// Opening this pier is linked to. It is cached by init and checkMateriali, and looked up
        /// again whenever it is still null.
        /// </summary>
        public zenlelixAperturaMuro ape=null;
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(
                        ITypeDescriptorContext context)
            {
                return null;
            }
        }

        #region Properties


        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza del setto")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L
        {
            get { return getVarD("L"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Altezza del setto")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Spessore del setto")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double t
        {
            // Thickness is the wall's Spessore divided by 100, so 30 gives 0.3, and it is stored
            // under t on each read.
            get { return setVarD("t",getMuro().Spessore/100d); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [Description("Area in pianta del setto")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double A
        {
            // Plan area is length times thickness, e.g. 1.2 × 0.3 = 0.36, stored under A.
            get { return setVarD("A", L*t); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Carico sul muro")]
        [Category(catCarichi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Peso della fascia di piano")]
        [Category(catCarichi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double P
        {
            get { return getVarD("P"); }
        }


        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Modulo di elasticità normale")]
        [Category(catProfilati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E
        {
            get { return getVarD("E"); }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [Description("Tensione di snervamento dell'acciaio")]
        [Category(catProfilati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fyk
        {
            get { return getVarD("fyk"); }
        }

        [SdM(uSdM.cm4, uSdM.cm4)]
        [Description("Momento di interzia")]
        [Category(catProfilati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double J
        {
            get { return getVarD("J"); }
        }

        [SdM(uSdM.cm3, uSdM.cm3)]
        [Description("Modulo elastico")]
        [Category(catProfilati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double W
        {
            get { return getVarD("W"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Forza resistente")]
        [Category(catResistenza)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double F
        {
            get { return getVarD("F"); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento elastico")]
        [Category(catResistenza)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Me
        {
            get { return getVarD("Me"); }
        }



        #endregion

        public zenlelixSettoApertura(zenlelixComponent component) : base(component, 0) { }
        /// <summary>
        /// Unlike the base class, this overload always runs init, which loads the opening and its
        /// material values.
        /// </summary>
        public zenlelixSettoApertura(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixSettoApertura(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            ape=getApertura();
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
        public override int zenlelixType()
        {
            return 566;
        }
        public override int getIcon(int mode)
        {
            return 1199;
        }

        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            string tip = $"{objectName()}.{Nome}";
            return tip;
        }
        public zenlelixAperturaMuro getApertura()
        {
            return (zenlelixAperturaMuro)zenlelixObjectLink.getZenlelixObjectByName(component, Link);
        }
        /// <summary>
        /// Copies the opening's profile section (Iy and Wely into J and W) and its steel (Es and
        /// fyk into E and fyk) into this pier's variables. When the opening, profile or steel is
        /// not found, the earlier stored values are left unchanged.
        /// </summary>
        public void checkMateriali()
        {
            if (ape == null) ape = getApertura();
            if (ape != null)
            {
                // Profilato
                zenlelixTipologia tip = component.getTipologia(ape.Profilato, true);
                if (tip != null)
                {
                    double Iy = tip.getParameter("Iy"); // momento di intezia
                    double Wely = tip.getParameter("Wely"); // modulo elastico minimo
                    setVarD("J", Iy);
                    setVarD("W", Wely);
                }
                // Acciaio
                zenlelixTipo tipo = component.getTipo("Acciai.Carpenteria", ape.Acciaio);
                if (tipo != null)
                {
                    double Es = tipo.getParameter("Es"); // Modulo normale elasticità
                    double fyk = tipo.getParameter("fyk"); // tensione di snervamento
                    setVarD("E", Es);
                    setVarD("fyk", fyk);
                }
            }
        }
        /// <summary>
        /// Lateral stiffness of the opening's profiles as fixed-end members, 12·E·J/h³, doubled and
        /// multiplied by the number of profiles. Dividing E in MPa by 10 gives kN/cm², H in m
        /// becomes cm, and the final ×100 gives kN/m. With E = 210000, J = 1000, H = 2.5 and one
        /// profile: 12·21000·2·1000/250³ = 32.256, i.e. 3225.6. Returns 0 when H or J is zero or no
        /// opening is linked.
        /// </summary>
        public override double calcKa()
        {
            double Kp = 0.0d;
            checkMateriali();
            if (H == 0.0d || J == 0.0d) return Kp;
            double Epe = E / 10.0d;
            if (ape == null) ape = getApertura();
            if (ape!=null) Kp = 12.0d * Epe * 2 * ape.numProfilati * J / Math.Pow(H * 100, 3) * 100.0d;
            return Kp;
        }
        /// <summary>
        /// Shear at the elastic limit is the elastic deflection Me·h²/(6·E·J), using the yield
        /// moment from calcMe, times the stiffness from calcKa. The local Me hides the Me property,
        /// which this method neither reads nor writes.
        /// </summary>
        public override double calcVt()
        {
            double Vt = 0.0d;
            double Me = calcMe() * 1000.0d;
            double Epe = E * 100.0d;
            double h = H * 100d;
            double delta_e = Me*h*h/(6*Epe*J);
            double KA = calcKa() * 10.0d;
            Vt = delta_e * KA/1000.0d;
            return Vt;
        }
        /// <summary>
        /// Ultimate shear is the stored F, which De divides by K.
        /// </summary>
        public override double getVu()
        {
            return F;
        }
        /// <summary>
        /// Bilinear curve with a drop: linear up to De, flat at F up to Du, and zero beyond. With F
        /// = 20, De = 2 and Du = 3, a delta of 1 gives 10, 2.5 gives 20 and 4 gives 0. De and Du
        /// are recomputed and stored on each call.
        /// </summary>
        public override double getV(double delta)
        {
            if (delta > Du) return 0.0d;
            else if ((delta >= De) && (delta <= Du)) return F;
            else
            {
                double kpseudo = F/De;
                return kpseudo* delta;
            }
        }
        /// <summary>
        /// Design yield moment is the yield stress times the elastic modulus W, divided by the
        /// partial factor GammaFe read from the project, which must be nonzero. With fyk = 235, W =
        /// 100 and GammaFe = 1.05: 23500·100/1.05/1000 ≈ 2238.1.
        /// </summary>
        public double calcMe()
        {
            double fyk1 = 0.0d;
            double gammafe = zenlelixParser.resolveD(component, "ProgettoAperturaVani.GammaFe");
            double fyk1t= fyk * 100.0d;
            fyk1=(fyk1t)*W/gammafe / 1000.0d;
            return fyk1;
        }
        /// <summary>
        /// Gives the same curve as getV up to Du as three vertices; the drop to zero beyond Du is
        /// not included.
        /// </summary>
        public override System.Collections.Generic.List<point2D> getVdPoints()
        {
            System.Collections.Generic.List<point2D> pts=new System.Collections.Generic.List<point2D>();
            pts.Add(new point2D(0.0d, 0.0d));
            pts.Add(new point2D(De, F));
            pts.Add(new point2D(Du, F));
            return pts;
        }
        /// <summary>
        /// Builds a new pier from the component's type-566 object at index 0: a fresh data row,
        /// then defaults, then a name prefixed with the wall name and a dash, then the wall, L, H
        /// and the link to the opening. Only after that is it added to the component.
        /// </summary>
        public static zenlelixSettoApertura add(zenlelixComponent component, zenlelixMuro muro, double x, double L, double H, zenlelixAperturaMuro ape)
        {
            zenlelixSettoApertura setA = (zenlelixSettoApertura)component.getObject(566, 0);
            setA.createDataRow();
            setA.setDefault();
            setA.Nome = component.getNextName(566, $"{muro.Nome}-");
            setA.Muro = muro.Nome;
            setA.setVar("L", L);
            setA.setVar("H", H);
            setA.Link = ape.getLinkName();
            component.addNewObject(setA);
            return setA;
        }
    }
}
