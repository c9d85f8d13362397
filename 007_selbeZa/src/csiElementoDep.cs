/*
 * Base for elements that belong to a csiImpiantoDepurazione: each element holds the territory
 * object and the plant object, and is drawn as a labelled rectangle or through
 * csiRappresentazionePunto. init resolves the territory once and the plant on every call. getRif
 * delegates to the territory, so init must run before any reference lookup. getCommands adds
 * Imposta default, and ExecuteAction routes it and action 99 to recalc followed by refresh.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiElementoDep : csiProduct
    {
        /// <summary>
        /// Set by init only while still null, so a territory assigned earlier is kept.
        /// </summary>
        public csiTerritorio territorio;

        public csiImpiantoDepurazione impianto;
        public csiDepLimiti limiti;

        /// <summary>
        /// Category labels for derived property grids; several constants share one label and so
        /// fall into the same group.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catIngressi = "C) Ingressi";
        public const string catGeometria = "D) Geometria";
        public const string catAdduzione = "E) Adduzione";
        public const string catGriglia = "G) Griglia";
        public const string catNitrificazione = "G) Nitrificazione";
        public const string catVascaDissabbiatura = "F) Vasca";
        public const string catVascaSedimentazione = "F) Vasca";
        public const string catVascaDigestione = "F) Vasca";
        public const string catVascaOssidazione = "F) Vasca";
        public const string catVascaAspirazione = "F) Vasca di aspirazione";
        public const string catPompe = "P) Pompe";
        public const string catContatto = "Q) Vasca di contatto";
        public const string catSabilizzazione = "R) Vasca di stabilizzazione";
        public const string catAerazione = "S) Sistema di aerazione";
        public const string catEnergia = "T) Potenze e consumi";
        public const string catUscite = "U) Uscite";
        public const string catRiepilogo = "U) Riepilogo";
        public const string catVerifiche = "V) Verifiche";

        /// <summary>
        /// No init here, so territorio stays null until init runs, and getRif needs it set.
        /// </summary>
        public csiElementoDep(csiComponent component) : base(component)
        {
        }

        public csiElementoDep(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiElementoDep(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
            if (territorio == null)
                territorio = (csiTerritorio)component.getTerritorio();
            // Re-fetched on every init, unlike territorio.
            impianto = getImpianto();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Comparto di " + objectName();
        }

        /// <summary>
        /// Both overloads take the territory's child reference, plain or at the given point.
        /// </summary>
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override bool isSingle()
        {
            return true;
        }

        public override string[] getHideProperties()
        {
            // Copies the base list before adding. Because List.Remove drops one occurrence, adding
            // XLog and YLog and then removing them leaves each exactly as often as the base list
            // had it.
            List<string> ret = new List<string>(base.getHideProperties());
            ret.AddRange(new string[]
            {
                "Tipologia",
                "X",
                "Y",
                "Z",
                "X2",
                "Y2",
                "rotZ",
                "ZLog",
                "Stile",
                 "XLog","YLog",
                 "Nome"
            });
            ret.Remove("XLog");
            ret.Remove("YLog");
            return ret.ToArray();
        }

        public override bool isCalcObj()
        {
            return false;
        }

        public csiImpiantoDepurazione getImpianto()
        {
            // The plant is the object of type 5037 at index 1, cast to csiImpiantoDepurazione.
            return (csiImpiantoDepurazione)component.getObject(5037, 1);
        }

        public csiDepLimiti getLimiti()
        {
            // Same lookup for the object of type 293 at index 1.
            return (csiDepLimiti)component.getObject(293, 1);
        }

        /// <summary>
        /// Writes "Verificato" or "Non verificato" under the given variable name; the overload
        /// below takes its own texts.
        /// </summary>
        public void checkVerifica(string verifica, bool bVerifica)
        {
            if (bVerifica)
                setVar(verifica, "Verificato");
            else
                setVar(verifica, "Non verificato");
        }

        public void checkVerifica(string verifica, bool bVerifica, string verOK, string verKO)
        {
            if (bVerifica)
                setVar(verifica, verOK);
            else
                setVar(verifica, verKO);
        }

        /// <summary>
        /// Default 5 × 5 footprint for the rectangle drawn in draw mode 0; subclasses can override
        /// it.
        /// </summary>
        public virtual double getW()
        {
            return 5;
        }

        public virtual double getH()
        {
            return 5;
        }

        /// <summary>
        /// Imposta default is numbered one past the base command count, tagged with this object's
        /// ID, and offered in the edit and CAD views.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ret = base.getCommands();
            if (Equals(ret, null))
                ret = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = (csiActionCommand)new csiActionCommand(component, this);
            ac.cmd = ret.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.icon = 446;
            ac.title = "Imposta default";
            ac.bDataEditView = true;
            ac.bCADView = true;
            ret.Add(ac.title, ac);
            return ret;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string command = component.getCommandKey(getCommands(), action);
            // Action 99 recalculates with param3 and refreshes; Imposta default does the same with
            // the name "@default". Both return true without reaching the base handler.
            if (action == 99)
            {
                recalc(param3);
                refresh();
                return true;
            }
            if (command.Equals("Imposta default"))
            {
                recalc("@default");
                refresh();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            return csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
        }

        /// <summary>
        /// Only the first element of the X and Y arrays is used; Z, req and index are ignored.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            setX(mode.drawmode, X[0]);
            setY(mode.drawmode, Y[0]);
            return true;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject baseObject = component.getDrawObject(mode.view);
            string layer = getLayerName(mode);
            // The element's layer is added and made current; the layer name changeLayer returns is
            // restored at the end.
            mode.view.addLayer(layer, csiColor.foreground, 0, true);
            string prevLayer = mode.view.changeLayer(layer);
            component.drawReferences(mode, getLink());
            // References are drawn in every mode. Mode 0 adds a getW() × getH() rectangle at X, Y
            // labelled with objectName(). Mode 4 draws the shape built from the base object's
            // reference. Other modes draw nothing more.
            if (mode.drawmode == 0)
            {
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                mode.cadView().addRectangle(csiColor.acqua, @"//", X, Y, getW(), getH(), 0);
                mode.cadView().addText(getX(0), getY(0), objectName(), 1);
            }
            else if (mode.drawmode == 4)
            {
                csiRifInfo rif = getRif(baseObject);
                csiShape2D ds = getShape2D(mode, rif);
                if (!Equals(ds, null))
                    ds.draw(mode.cadView());
            }
            mode.view.changeLayer(prevLayer);
        }
    }
}
