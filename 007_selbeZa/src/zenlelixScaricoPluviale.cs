/*
 * Holds two flow elements: a terminal drain placed on a level, and a vertical drainage stack. The
 * drain is linked to as "Scarico." plus its name; getSupServita sums the screeds and roof pitches
 * pointing at it, divided by 10000, and csiPluviale adds that sum to its own area. Its recipient
 * list, built in init, starts with a placeholder followed by every pluviale and gutter link name,
 * and the Recapito getter snaps any value missing from that list to the first entry. The stack
 * builds its recipient list from pozzetto names in init, checks its DN and connected branches in
 * verify mode, and takes its capacity from libf_QNere using two plant settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiScaricoPluviale : csiFlowTerminal
    {
        //Constructor
        public csiScaricoPluviale(csiComponent component)
            : base(component)
        {
        }
        public csiScaricoPluviale(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiScaricoPluviale(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        //Initialize
        public override void init()
        {
            base.init();
            // Filling the shared recipient list here ensures the Recapito getter and the converter
            // have a list to check against; the list reflects only the objects that exist when
            // this object is created.
            checkRecapiti();
        }
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        //Properties
        public override string objectName() { return "ScaricoPluviale"; }
        public override string objectListName() { return "ScarichiPluviali"; }
        public const int _CSI_TYPE = 547;
        public override int csiType() { return 547; }
        /// <summary>
        /// The parent is a csiPiano, joined through this object's Piano and the level's Nome.
        /// </summary>
        public override int csiParent() { return csiPiano._CSI_TYPE; }
        public override string[] csiParentRelation() { return new string[] { "Piano", "Nome" }; }
        //Dati di visualizzazione
        public override int getIcon(int mode) { return 1068; }

        /// <summary>
        /// This is the string other objects store in their Recapito to point at this drain, and the
        /// one getSupServita compares against.
        /// </summary>
        public override string getLinkName() { return "Scarico." + Nome; }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiScaricoPluviale c = (csiScaricoPluviale)csiObj;
            // Only Recapito is copied beyond the base; the cast throws if the source is another
            // type.
            Recapito = c.Recapito;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Outside verify mode a duplicate name on insert or an empty name fails, and the base
            // check is not run; verify mode defers to the base check.
            if (mode != checkMode.verify)
            {
                if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                { return (csiCheck.getFalse("Nome già utilizzato")); }
                if (this.Nome.Equals("")) { return (csiCheck.getFalse("Nome non assegnato")); }
                return (csiCheck.getTrue());
            }
            return (base.getCheck(mode));
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // Reads Recapito raw from the row rather than through the property, so showing a
            // tooltip never resets an unknown recipient.
            return ("Scarico " + Nome + "\r\n" + Tipologia + "\n->" + getVarS("Recapito"));
        }
        public override string[] getHideProperties() {
            List<string> l = new List<string>(base.getHideProperties());
            // Tipo is hidden, while X2 and Y2 are removed from the hidden list so that they stay
            // visible even if the base hides them.
            l.Add("Tipo"); l.Remove("X2");l.Remove("Y2");
            return (l.ToArray());
        }

        //Comportamento delle tabelle
        //Comportamento della tabella e dei quadranti
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;" + "Recapito";
            return (ac);
        }
        //Aggregazione
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Acts on the object carried by the request rather than on this instance; Stile is
            // always overwritten, but Tipologia only when empty.
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "ScaricoPluviale");

                if (req.ac.csiObj.getVarS("Tipologia").Equals(""))
                    req.ac.csiObj.setVar("Tipologia", "imbuto30_12l");
            }
        }
        //Comportamento delle tabelle
        public virtual int getTipoDiramazione() { return (0); }
        //metodi dell'Interfaccia
    public point3D getImpiantoPoint()
    {
        return (new point3D(X,Y,Z));
    }
    public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
    {
        return (0);
    }
    public string getNomePiano()
    {
        return(this.Piano);
    }
    public virtual ICsiElementoImpianto getImpiantoNext()
    {
        // Finds the object of the branch type whose Origine equals this drain's link name; here
        // that type is 0, and overriding getTipoDiramazione changes what is searched.
        return((ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Origine", getLinkName()));
    }
    public ICsiElementoImpianto getImpiantoPrevious()
    {
        // A drain is a start point, so it has no previous element.
        return(null);
    }
        //METODI SPECIFICI


        public double getSupServita()
        {
            // Screed areas are summed first and the whole sum is divided by 10000; roof pitch
            // areas are divided one by one, e.g. a screed of 20000 and a pitch of 5000 give 2.5.
            double sup = 0;
            int tipo;
            //Superficie massetti
            tipo = csiMassettoPendenza._CSI_TYPE;

            for (int n = 1; n <= component.getDataCount(tipo); n++)
            {
                csiMassettoPendenza mass = (csiMassettoPendenza)component.getObject(tipo, n);
                //Se il massetto ha un recapito
                if (mass.Recapito.Equals(getLinkName()))
                {
                    sup += mass.getSuperficie();
                }
            }
            sup = sup / 10000;
            //Superficie falde tetto
            tipo = csiFaldaTetto._CSI_TYPE;

            for (int n = 1; n <= component.getDataCount(tipo); n++)
            {
                csiFaldaTetto falda = (csiFaldaTetto)component.getObject(tipo, n);
                //Se la falda ha un recapito
                if (falda.Recapito.Equals(getLinkName()))
                {
                    sup += falda.getSuperficie() / 10000;
                }
            }
            return (sup);
        }

        //Funzioni di controllo
        public void checkRecapiti()
        {
            csiObject[] objs = null;
            List<string> l = new List<string>();
            l.Add("(non assegnato)");
            // List order: placeholder first, then every pluviale link name, then every gutter link
            // name.
            objs = component.getObjects(csiPluviale._CSI_TYPE);
            if (!Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    // Each object is cast to csiProduct, so an object of another kind would throw.
                    l.Add(((csiProduct)o).getLinkName());
                }
            }
            objs = component.getObjects(csiCanalePluviale._CSI_TYPE);
            if (!Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    l.Add(((csiProduct)o).getLinkName());
                }
            }
            _ListofRecapiti = l.ToArray();
        }
        public bool viewCheckMode()
        {
            return (true);
        }

        [Description("Recapito")]
        [Category(_CAT_B_POSIZIONE)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito { 
            set
            {
                setVar("Recapito", value);
            }
            get
            {
                string val = getVarS("Recapito");
                // With a list present, a stored value not found in it, such as a recipient deleted
                // before the list was rebuilt, is replaced by the first entry and written back;
                // with no list the raw value is returned.
                if (_ListofRecapiti != null)
                {
                    if (!ExtStrings.existsString(val, _ListofRecapiti))
                    {
                        setVar("Recapito", _ListofRecapiti[0]);
                        return (_ListofRecapiti[0]);
                    }
                }
                return (val);
            }
        }
        /// <summary>
        /// Static, so every drain instance and the converter share the list that the last init or
        /// checkRecapiti built.
        /// </summary>
        public static string[] _ListofRecapiti;

        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return (true);
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return (true);
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Piano uses the building's level list and Recapito the shared recipient list; any
                // other property receives null.
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                {
                    return (new StandardValuesCollection(csiEdificio._ListofPiani));
                }
                if (context.PropertyDescriptor.Name.Equals("Recapito"))
                {
                    return (new StandardValuesCollection(csiScaricoPluviale._ListofRecapiti));
                }

                return (null);
            }
        }
    }

    /// <summary>
    /// Vertical segment whose recipients are pozzetto objects, checked in verify mode against its
    /// branches and DN limits.
    /// </summary>
    public class csiColonnaScarico : csiFlowSegment
    {
        //Constructor
        public csiColonnaScarico(csiComponent component)
            : base(component)
        {
        }
        public csiColonnaScarico(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiColonnaScarico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        //Initialize
        public override void init()
        {
            base.init();
            // The list is rebuilt from the Nome of every pozzetto, keeping only objects that exist
            // when the stack is initialised.
            _ListofRecapiti = component.fillStringList(_ListofRecapiti, csiPozzettoFogna._CSI_TYPE, "Nome", true); 
            if (_ListofRecapiti != null)
            {
                
                // The first entry is left as it is and every later name gets the "PozzettoFogna."
                // prefix, e.g. ["(non assegnato)", "P1"] becomes ["(non assegnato)",
                // "PozzettoFogna.P1"].
                for (int n = 2; n <= _ListofRecapiti.Length; n++)
                    _ListofRecapiti[n-1] = "PozzettoFogna." + _ListofRecapiti[n-1];
            }
            else
            {
                // With no pozzetto list the placeholder is the only choice.
                _ListofRecapiti = new string[] { "(non assegnato)" };
            }
        }
        public override void setDefault()
        {
            base.setDefault();
            // A new stack starts with no recipient.
            Recapito = "(non assegnato)";
            Nome = component.getNextName(csiType(), "");
        }
        //Properties
        public override string objectName() { return "ColonnaScarico"; }
        public override string objectListName() { return "ColonnaScarico"; }
        /// <summary>
        /// Both constants hold the same type code that csiType returns.
        /// </summary>
        public const int _csiType = 418;
        public const int _CSI_TYPE = 418;
        public override int csiType() { return 418; }
        //Dati di visualizzazione
        public override int getIcon(int mode) { return 1024; }

        /// <summary>
        /// Same "ColonnaScarico." plus Nome form that getNumScarichi builds from objectName, so
        /// branch Recapito values must use it.
        /// </summary>
        public override string getLinkName() { return "ColonnaScarico." + Nome; }
        public override string getTooltip(csiDrawMode mode)
        {
            string txt = "";
            txt += objectName() + " " + Nome;
            txt += "\r\n" + Tipologia;
            txt += "\r\n->" + Recapito;
            // Reading Qmax recomputes it from DN and the plant settings and writes it to the row.
            txt += "\r\nQo=" + Qo.ToString("0.##") + "/Qmax=" + Qmax.ToString("0.##") + " l/s";
            return txt;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Name checks apply outside verify mode; in verify mode the base check is never called
            // and only the rules below run.
            if (mode != checkMode.verify)
            {
                if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                { return (csiCheck.getFalse("Nome già utilizzato")); }
                if (this.Nome.Equals("")) { return (csiCheck.getFalse("Nome non assegnato")); }
                return (csiCheck.getTrue());
            }

            // Fails when no branch has this stack as its Recapito.
            if (getNumScarichi() == 0) { return (csiCheck.getFalse("Non ci sono scarichi")); }
            // DN must lie between 60 and 200 inclusive; e.g. 50 fails with "Diametro inferiore al
            // minimo: 50<60".
            if (DN < 60) { return (csiCheck.getFalse("Diametro inferiore al minimo: " + DN.ToString() + "<60")); }
            if (DN > 200) { return (csiCheck.getFalse("Diametro superiore al massimo: " + DN.ToString() + ">200")); }
            return (csiCheck.getTrue());
        }
        public override bool isInPiano(csiObject piano)
        {
            return (true);
        }
        public override bool IsVertical() { return true; }
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.Add("Origine");
            return (l.ToArray());
        }
        //Funzioni di utilità
        int getNumScarichi() { return (component.getDataCount(csiDiramazioneScarico._CSI_TYPE, "Recapito", objectName() + "." + Nome)); }
        /// <summary>
        /// Returns 1 only when the setting equals "braga ad angolo" exactly, and 0 for any other
        /// value.
        /// </summary>
        int getBraga()
        {
            int bra = 0;
            if (csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.RaccordoColonne").Equals("braga ad angolo")) bra = 1;
            return (bra);
        }
        /// <summary>
        /// Returns 1 only for "secondaria", and 0 otherwise; calcQmax passes both flags to the
        /// capacity formula.
        /// </summary>
        int getVentilazione()
        {
            int ven = 0;
            if (csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.VentilazioneColonne").Equals("secondaria")) ven = 1;
            return (ven);
        }

        //Funzioni di aggregazione
        public static csiColonnaScarico addToSchema(csiComponent component, string Nome)
        {
            // Same build as csiPluviale.addToSchema, but the polyline extends 1 above the last
            // level and 1 below the first instead of 0.3 and 1.0.
            csiColonnaScarico tbl = (csiColonnaScarico)component.getObject(csiColonnaScarico._CSI_TYPE, 0);
            tbl.createDataRow();
            tbl.setDefault();
            if (!Nome.Equals("")) tbl.Nome = Nome;
            int index = component.getDataCount(csiColonnaScarico._CSI_TYPE);
            csiObject[] pozzetti = component.getObjects(csiPiano._CSI_TYPE);//metto la col.di scarico direttamente al piano
            if (pozzetti == null || pozzetti.Length == 0) return (null);

            List<point3D> l = new List<point3D>();
            l.Add(new point3D(index * 10, pozzetti[pozzetti.Length - 1].getVarD("quota_pc") + 1));
            for (int n = pozzetti.Length; n >= 1; n--)
            {
                double quota = pozzetti[n - 1].getVarD("quota_pc");
                l.Add(new point3D(index * 10, quota));
            }
            // Returns null when there are no levels, even though the new row has already been
            // created.
            l.Add(new point3D(index * 10, pozzetti[0].getVarD("quota_pc") - 1));
            tbl.saveCoords(4, l.ToArray());
            tbl.Tipologia = "PE110";

            component.addNewObject(tbl);
            return (tbl);
        }
        public static csiColonnaScarico addToSchema(csiComponent component, csiColonnaScarico col)
        {
            // Loads the points from slot 0 and needs at least two of them; otherwise null is
            // returned and nothing is saved.
            col.coords = col.loadCoords(0);
            if (col.coords == null || col.coords.Length < 2) return (null);
            foreach (point3D p in col.coords)
            {
                // Each point is flattened in place: its horizontal distance becomes x, its height
                // moves to y and z is cleared, e.g. (3, 4, 7) becomes (5, 7, 0).
                p.x = System.Math.Sqrt(p.x * p.x + p.y * p.y);
                p.y = p.z;
                p.z = 0;
            }
            // The converted points are stored in slot 4, the slot addToSchema also writes; this
            // overload does not call addNewObject.
            col.saveCoords(4, col.coords);
            return (col);
        }
        //Metodi per le tabelle
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            return (0);
        }
        //METODI DELL'INTERFACCIA
        public virtual double getImpiantoProperty(string Name) { return (0); }
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return (null);
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return (null);
        }
        public point3D getImpiantoPoint()
        {
            return (this.getBasePoint());
        }
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Moving the stack asks updateEstremi to move the linked branch ends, and a redraw is
            // flagged only when it reports a change.
            if (csiFlowSegment.updateEstremi(component, mode, csiDiramazioneScarico._CSI_TYPE, this, fromPt, toPt))
                UpdateDraw = true;
        }

        //Comportamento delle tabelle
        //Comportamento della tabella e dei quadranti
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;" + "Tipologia;" + "Recapito;"+"Stile";
            return (ac);
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            return (base.getCommands());
        }
        //verifiche
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica ver = new csiVerificaIdraulica();
            //Aggiorno lo stato diunzionale
            ver.Qp = this.Qo;
            // Qo is taken as stored; the check passes when it does not exceed the DN-based
            // capacity, and unlike csiPluviale no Cs is written.
            ver.Qmax = calcQmax();
            setVar("Qmax", ver.Qmax);
            ver.bResult = ver.Qp <= ver.Qmax;
            if (ver.bResult) ver.status = "Verifica soddisfatta";
            else ver.status = "Portata di progetto maggiore della portata Max: " + ver.Qp.ToString("0.00") + ">" + ver.Qmax.ToString("0.00");
            setVar("Verifica", ver.status);

            return (ver);
        }
        //Rule functions
        public double calcQmax ()
        {
            // The capacity depends only on DN and the two setting flags, so changing either plant
            // setting changes every stack's result.
            return (libf_QNere.calcQmaxColonnaScarico(DN, getBraga(), getVentilazione()));
        }
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
        [Category(_CAT_D_CALCOLO)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo
        {
            get
            {
                return getVarD("Qo");
            }
            set
            {
                setVar("Qo", value);
            }
        }
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica massima")]
        [Category(_CAT_D_CALCOLO)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get { double val = calcQmax(); return (setVarD("Qmax", val)); }
        }
    }
}
