/*
 * Defines a section object whose parameters are read and written by key through getVar/setVar and
 * shown in four property-grid categories, and draws its cross-section on a CAD view. The static
 * add builds a new instance: it creates the data row, applies defaults, assigns a generated name
 * and registers the object with its component. The draw method switches to the object's own layer,
 * calls drawSezione in draw mode 0, then restores the previous layer. drawSezione draws a top
 * line, stepped sides from the level parameters, a foundation rectangle and a centred notch from
 * the Gaveta parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    public class zenlelixSezioneBriglia : zenlelixObject, ISezioneEMTrasporto
    {
        /// <summary>
        /// The letter prefixes fix the category order, because the property grid sorts categories
        /// alphabetically.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catCorpo = "B) Corpo";
        private const string catGaveta = "C) Gaveta";
        private const string catFondazione = "D) Fondazione";

        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so add relies on
        /// createDataRow and setDefault instead.
        /// </summary>
        public zenlelixSezioneBriglia(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixSezioneBriglia(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false the object is built without calling init.
        /// </summary>
        public zenlelixSezioneBriglia(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        #region CLASSE STANDARD
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "SezioneBriglia";
        }

        public override string objectListName()
        {
            return "Briglie";
        }

        public override int zenlelixType() { return 663; }

        public override int getIcon(int mode)
        {
            return 1329;
        }

        #endregion

        #region VARIABILI INTERNE (NON PUBBLICHE)

        /// <summary>
        /// Hidden from the property grid and set together with the inherited Link by setLink.
        /// </summary>
        [Browsable(false)]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }
        #endregion

        #region FUNZIONI SPECIFICHE

        /// <summary>
        /// No validation is done: every mode yields a true check.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public void setLink(string Link, string LinkPos)
        {
            this.Link = Link;
            this.LinkPos = LinkPos;
        }

        #endregion

        #region FUNZIONI STANDARD PROPRIETA

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // Throws InvalidCastException if the source is not a zenlelixSezioneBriglia.
            zenlelixSezioneBriglia zenlelixSrc = (zenlelixSezioneBriglia)zenlelixObj;

            // A copy inside the same component gets a new name generated from the source name plus
            // "_", which keeps it distinct from the source there. A copy into another component
            // keeps the name unchanged.
            if (component == zenlelixObj.component)
            {
                Nome = component.getNextName(zenlelixType(), zenlelixSrc.Nome + "_");
            }
            else
            {
                Nome = zenlelixSrc.Nome;
            }
        }

        /// <summary>
        /// createDataRow runs before setDefault and before any property is set, and the object is
        /// only handed to the component at the end, once it is named.
        /// </summary>
        public static zenlelixSezioneBriglia add(zenlelixComponent component)
        {
            zenlelixSezioneBriglia pal = new zenlelixSezioneBriglia(component);
            pal.createDataRow();
            pal.setDefault();
            pal.Nome = component.getNextName(pal.zenlelixType(), "");
            component.addNewObject(pal);
            return pal;
        }

        #endregion

        #region FUNZIONI STANDARD AZIONI

        /// <summary>
        /// Builds a dictionary with a single command, command code 5, keyed by its title,
        /// "Disegna", and flagged for the data list view.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> dict = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmd = null;

            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 5;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Disegna";
            cmd.icon = 1058;
            cmd.bDataListView = true;
            dict.Add(cmd.title, cmd);

            return dict;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public point2D[] calcSagoma(double Qp, point2D[] terreno)
        {
            List<point2D> list = new List<point2D> { };
            return point2D.removeDuplicate(list.ToArray());
        }

        #endregion

        #region FUNZIONI DISEGNO

        public double getLarghezza()
        {
            double linMax = 1000.0;
            return -1000.0 - linMax;
        }

        public point2D[] drawSezione(zenlelixDrawMode mode, double Prog, zenlelixRifInfo rif, double Qp, point2D[] terreno, bool bSagoma)
        {
            List<point2D> list = new List<point2D> { };
            IEdsCADView view = mode.cadView();

            // The top line spans Larghezza centred over the base, which runs from 0 to Base. For
            // example, with Larghezza 6 and Base 4, delta is 1 and the top line runs from x = -1
            // to x = 5.
            double delta = (Larghezza - Base) / 2.0;
            // The vertical step divides Altezza by Livelli. The horizontal step divides Altezza by
            // Livelli + 1. For example, with Altezza 3 and Livelli 2, altStep is 1.5 and largStep
            // is 1.0. With Livelli 0 or less the step loops below draw nothing.
            double altStep = Math.Round(Altezza / Livelli, 3);
            double largStep = Math.Round(Altezza / (Livelli + 1), 2);


            // Every following coordinate is local to rif. The transform is reset at the end so
            // that later drawing is not offset.
            view.setGlobal(rif);

            view.addLine(-delta, Altezza, Base + delta, Altezza);
            view.addLine(0, 0, Base, 0);

            view.setPenStyle(PenStyle.dash);

            // Draws one riser per level on each side, the right side mirrored around the base.
            // With the example values, the left riser of level 1 is at x = -1 from y 3 down to
            // 1.5, and the one of level 2 is at x = 0 from 1.5 down to 0.
            for (int i = 1; i <= Livelli; i++)
            {
                view.addLine(-delta + (i - 1) * largStep, Altezza - (i - 1) * altStep, -delta + (i - 1) * largStep, Altezza - (i) * altStep);
                view.addLine(Base + delta - (i - 1) * largStep, Altezza - (i - 1) * altStep, Base + delta - (i - 1) * largStep, Altezza - (i) * altStep);
            }

            // Draws each level's tread inward by largStep at the bottom of its riser. Each tread
            // joins the foot of one riser to the top of the next.
            for (int i = 1; i <= Livelli; i++)
            {
                view.addLine(-delta + (i - 1) * largStep, Altezza - (i) * altStep, -delta + (i) * largStep, Altezza - (i) * altStep);
                view.addLine(Base + delta - (i - 1) * largStep, Altezza - (i) * altStep, Base + delta - (i) * largStep, Altezza - (i) * altStep);
            }

            view.setPenStyle(PenStyle.solid);
            // The rectangle sits below y = 0 with height Spessore and width Base, under the base
            // line.
            view.addRectangle(zenlelixColor.blue, "//", 0, -Spessore, Base, Spessore, 0.0);

            view.setColor(zenlelixColor.green);

            // The notch is centred on the base. Its bottom is AltGaveta below the top, and its
            // sides open outward by InclGaveta × AltGaveta as they rise to y = Altezza. For
            // example, with Base 4, Altezza 3, LargGaveta 2, AltGaveta 0.5 and InclGaveta 1, the
            // bottom runs from (1, 2.5) to (3, 2.5) and the sides reach (0.5, 3) and (3.5, 3).
            double xG = Base / 2.0 - LargGaveta / 2.0;
            double yG = Altezza - AltGaveta;

            view.addLine(xG, yG, xG + LargGaveta, yG);
            view.addLine(xG, yG, xG - InclGaveta * AltGaveta, yG + AltGaveta);
            view.addLine(xG + LargGaveta, yG, xG + LargGaveta + InclGaveta * AltGaveta, yG + AltGaveta);

            // Restores the foreground colour after the green notch lines, and before the transform
            // is reset.
            view.setColor(zenlelixColor.foreground);

            view.setGlobal(0d, 0d, 1d, 0d);
            return point2D.removeDuplicate(list.ToArray());
        }

        public override void draw(zenlelixDrawMode mode)
        {
            IEdsCADView view = mode.cadView();
            component.getDrawObject(mode.view);
            mode.view.addLayer(this.getLayerName(mode), zenlelixColor.foreground, 0, true);
            // Keeps the previous layer name so it can be restored once the section has been drawn.
            string oldlay = mode.view.changeLayer(this.getLayerName(mode));

            // Only draw mode 0 produces geometry. In that mode drawSezione gets a fixed reference
            // and no terrain, so the section is drawn at the local origin.
            if (mode.drawmode == 0)
            {
                drawSezione(mode, 0, new zenlelixRifInfo(0.0, 0.0, 0.0, 1.0, 0.0), 0, null, false);
            }
            mode.view.changeLayer(oldlay);
        }
        #endregion

        #region PARAMETRI OGGETTO

        /// <summary>
        /// Used by copyFrom and add as the base for generated names.
        /// </summary>
        [Category(catGenerale)]
        [Description("Nome della sezione")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category(catCorpo), DisplayName("Larghezza")]
        [Description("Larghezza massima della briglia")]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category(catCorpo), DisplayName("Altezza")]
        [Description("Altezza massima della briglia")]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }

        [Category(catCorpo), DisplayName("Numero di livelli")]
        [Description("Numero di livelli della briglia")]
        public int Livelli
        {
            get { return getVarI("Livelli"); }
            set { setVar("Livelli", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category(catFondazione), DisplayName("Base")]
        [Description("Larghezza di base della fondazione")]
        public double Base
        {
            get { return getVarD("Base"); }
            set { setVar("Base", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category(catFondazione), DisplayName("Spessore")]
        [Description("Spessore della fondazione")]
        public double Spessore
        {
            get { return getVarD("Spessore"); }
            set { setVar("Spessore", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category(catGaveta), DisplayName("Larghezza")]
        [Description("Larghezza della gaveta")]
        public double LargGaveta
        {
            get { return getVarD("LargGaveta"); }
            set { setVar("LargGaveta", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category(catGaveta), DisplayName("Altezza")]
        [Description("Altezza della gaveta")]
        public double AltGaveta
        {
            get { return getVarD("AltGaveta"); }
            set { setVar("AltGaveta", value); }
        }

        /// <summary>
        /// Multiplied by AltGaveta in drawSezione to give each side's horizontal offset, so 0 gives
        /// vertical sides.
        /// </summary>
        [Category(catGaveta), DisplayName("Inclinazione")]
        [Description("Inclinazione sponde della gaveta [m/m]")]
        public double InclGaveta
        {
            get { return getVarD("InclGaveta"); }
            set { setVar("InclGaveta", value); }
        }

        #endregion
    }

}
