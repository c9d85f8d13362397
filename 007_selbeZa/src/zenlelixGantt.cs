/*
 * Draws a Gantt chart in a CAD view: a frame with a text column on the left, a three-band header
 * for days, weeks and months, and one labelled row per work package fetched from the component in
 * "Pos" order. draw sets the static row height, text height and package count, and getChildRif
 * reads the row height and count to place each work package. Those statics are shared by every
 * instance, so they hold whatever the last draw computed. getCommands offers creating work
 * packages and editing the chart itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiGantt : csiObject
    {
        /// <summary>
        /// Top-left corner of the whole chart; every drawn y runs downward from Yo. Plain fields,
        /// not stored through setVar.
        /// </summary>
        public double Xo, Yo;
        /// <summary>
        /// hCar starts at 0.24 and is replaced in draw by 80% of the row height.
        /// </summary>
        public static double hCar = 0.24, hriga;
        public static int numActivities;

        public csiGantt(csiComponent component) : base(component, 0)
        {
        }
        public csiGantt(csiComponent component, int index) : base(component, index)
        {
            init();
        }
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
            return "Gantt";
        }
        public override int csiType()
        {
            return csiDef.iGantt;
        }
        public override int getIcon(int mode)
        {
            return csiImageManager._iCommand;
        }
        public override bool isSingle() { return true; }
        public override csiRifInfo getChildRif(csiObject elem)
        {
            // Origin sits at the top-left of the chart area, right of the text column and below
            // the header; the x scale is one day, for example Lg 300 and Durata 30 give 10 units
            // per day.
            csiRifInfo rif = new csiRifInfo(Xo + Lt, Yo - Ht, 0, (double)Lg / (double)Durata, (double)Hg / (double)numActivities, 0);
            // elem must be a csiWp. The offset is in whole days and is negative when the work
            // package starts before the chart.
            TimeSpan diff = ((csiWp)elem).DataInizio - DataInizio;
            // A package starting 5 days after DataInizio moves 5 × 10 = 50 units right in that
            // example.
            rif.x = rif.x + diff.Days * rif.sc;
            // Rows go down by index, so index 2 with a row height of 4 sits 8 units lower.
            rif.y = rif.y - elem.index * hriga;
            return rif;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand action = null;

            // Creates work packages ordered by "Pos", shown in both the data-edit and CAD views;
            // titles are dictionary keys, so they must differ.
            action = new csiActionCommand(component, this);
            action.cmd = csiDef.cmdNEW;
            action.ot_type = csiDef.iWp;
            action.order = "Pos";
            action.title = "Wbs";
            action.bDataEditView = true;
            action.bCADView = true;
            action.icon = csiImageManager._iOption;
            commands.Add(action.title, action);


            action = new csiActionCommand(component, this);
            action.cmd = csiDef.cmdEDIT;
            action.title = "Gantt";
            action.ot_type = csiDef.iGantt;
            action.objID = 1;
            action.bDataEditView = true;
            action.icon = csiImageManager._iCommand;
            commands.Add(action.title, action);

            return commands;
        }
        //generali
        [Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Data iniziale")]
        [Description("Data")]
        [Category("A) Generale")]
        public DateTime DataInizio
        {
            get { return getVarDateTime("DataInizio"); }
            // Stored as a short date string, so the time of day is dropped and the format follows
            // the current culture.
            set { setVar("DataInizio", value.ToShortDateString()); }
        }
        [Description("Lunghezza area di testo")]
        [Category("A) Generale")]
        public int Lt
        {
            get { return getVarI("Lt"); }
            set { setVar("Lt", value); }
        }
        [Description("Lunghezza area grafico")]
        [Category("A) Generale")]
        public int Lg
        {
            get { return getVarI("Lg"); }
            set { setVar("Lg", value); }
        }
        [Description("Altezza area di testo")]
        [Category("A) Generale")]
        public int Ht
        {
            get { return getVarI("Ht"); }
            set { setVar("Ht", value); }
        }
        [Description("Altezza area grafico")]
        [Category("A) Generale")]
        public int Hg
        {
            get { return getVarI("Hg"); }
            set { setVar("Hg", value); }
        }
        [Description("Durata in giorni")]
        [Category("A) Generale")]
        public int Durata
        {
            get { return getVarI("Durata"); }
            set { setVar("Durata", value); }
        }
        //metodi
        public override void draw(csiDrawMode mode)
        {
            IEdsCADView cad = mode.cadView();

            // Outer frame spans text column plus chart; the next two lines split header from rows
            // and text column from chart.
            cad.addRectangle(csiColor.byLayer, "VUOTO", Xo, Yo - Ht - Hg, Lt + Lg, Ht + Hg, 0);
            cad.addLine(Xo, Yo - Ht, Xo + Lt + Lg, Yo - Ht);
            cad.addLine(Xo + Lt, Yo, Xo + Lt, Yo - Ht - Hg);
            cad.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);


            int n;
            int durata = Durata;
            // Day width, e.g. 300 / 30 = 10; each label is centred at (n − 0.5) × w with a tick at
            // the column's left edge. Ht / 3 is integer division, so Ht 10 gives bands 3 units
            // high.
            double w = (double)Lg / durata;
            double y1 = Yo - Ht / 3, y2 = Yo;

            cad.addLine(Xo + Lt, y1, Xo + Lt + Lg, y1);
            for (n = 1; n <= durata; n++)
            {
                cad.addText(Xo + Lt + ((n - 1) * w + (n) * w) / 2, (y1 + y2) / 2, n.ToString(), hCar / 6);
                cad.addLine(Xo + Lt + (n - 1) * w, y2, Xo + Lt + (n - 1) * w, y1);
            }


            // Weeks are truncated, so 30 days give 4 columns of 75 units each; under 7 days the
            // loop draws nothing.
            int settimane = (int)Math.Truncate((double)Durata / 7);
            w = (double)Lg / settimane;
            y1 = Yo - 2 * Ht / 3;
            y2 = Yo - Ht / 3;

            cad.addLine(Xo + Lt, y1, Xo + Lt + Lg, y1);
            for (n = 1; n <= settimane; n++)
            {
                cad.addText(Xo + Lt + ((n - 1) * w + (n) * w) / 2, (y1 + y2) / 2, n.ToString(), hCar / 2);
                cad.addLine(Xo + Lt + (n - 1) * w, y2, Xo + Lt + (n - 1) * w, y1);
            }




            // Months count as 30 days here, so 30 days give one column in the bottom band.
            int mesi = (int)Math.Truncate((double)Durata / 30);
            w = (double)Lg / mesi;
            y1 = Yo - 3 * Ht / 3;
            y2 = Yo - 2 * Ht / 3;

            cad.addLine(Xo + Lt, y1, Xo + Lt + Lg, y1);
            for (n = 1; n <= mesi; n++)
            {
                cad.addText(Xo + Lt + ((n - 1) * w + (n) * w) / 2, (y1 + y2) / 2, n.ToString(), hCar / 2);
                cad.addLine(Xo + Lt + (n - 1) * w, y2, Xo + Lt + (n - 1) * w, y1);
            }



            cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
            //wbs


            csiObject[] POS = component.getObjectsFS(csiDef.iWp, "", "Pos");
            // With no work packages returned, no rows are drawn and the statics keep their earlier
            // values.
            if (!Object.Equals(POS, null))
            {
                numActivities = POS.Length;
                // For example Hg 40 with 10 packages gives rows 4 high and text 3.2 high.
                hriga = Hg / (double)numActivities;
                hCar = hriga * 8 / 10;
                for (int i = 0; i < POS.Length; i++)
                {
                    // The label's row comes from the package's index, not its place in the array;
                    // each package then draws itself.
                    cad.addText(Xo, Yo - Ht - hriga * POS[i].index, POS[i].getVarS("Codice") + " " + POS[i].getVarS("Titolo"), hCar);
                    POS[i].draw(mode);

                }
            }



        }

    }
}
