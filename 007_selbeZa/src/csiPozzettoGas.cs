/*
 * Models a network point node whose Funzione takes one of six values and which holds a head H and
 * a flow Q whose allowed values depend on that Funzione. The H and Q setters go through checkH and
 * checkQ, which show a message and drop any nonzero value the current Funzione forbids.
 * OnChangeFunzione zeroes the values a newly chosen Funzione doesn't use. The static add helpers
 * and addsToSchema create, default and register new nodes with the component. Moving a node drags
 * the matching ends of linked elements of type 188 along with it.
 */
using System;
using System.Reflection.Emit;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiPozzettoGas : csiPozzetto
	{
	    public csiPozzettoGas(csiComponent component) : base(component)
		{
		}
		public csiPozzettoGas(csiComponent component,int index) : base(component,index)
        {
            init();
		}
        public csiPozzettoGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit) init();
        }

        public override void init()
        {
            base.init();

            // The Funzione checks below compare against these six names. "scarico" has no branch
            // in OnChangeFunzione, so switching to it keeps both H and Q.
            _ListofFunzione = new string[] { "ispezione", "confluenza", "erogazione", "presa", "alimentazione", "scarico" };
        }
        public override string objectName()
        {
            return "PozzettoGas";
        }
        public override string objectListName()
		{
			return "Pozzetti";
		}
        public override int csiType()
        {
            // The static add helpers pass this same code to component.getObject and cast the
            // result to this class, so the two values must stay equal.
            return 284;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck chk = base.getCheck(mode);
            if (!chk.bResult) return chk;

            return csiCheck.getTrue();
        }


        /// <summary>
        /// The cast throws InvalidCastException if csiObj is of another type. H and Q are assigned
        /// through their validating setters. A nonzero value is therefore refused, with a message,
        /// unless this object's Funzione at that moment allows it.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiPozzettoGas obj = (csiPozzettoGas)csiObj;

            H = obj.H;
            Q = obj.Q;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Lines are separated by CRLF and numbers show at most two decimals, so H=12.5 prints
            // as "H=12.5 m". A Funzione of "(non assegnato)" is left out of the header.
            string str = "Pozzetto " + Nome;
            if (!Funzione.Equals("(non assegnato)")) str +=" ("+Funzione+")";
            if (Funzione.Equals("presa"))
            {
                str += "\r\nH=" + H.ToString("0.##") + " m";
                str += "\r\n" + Posizione;
                if (mode.viewmode == 3) str += "\r\nQ=" + Q.ToString("0.##") + " l/s";
            }
            else if (Funzione.Equals("erogazione"))
            {
                str += "\r\nQ=" + Q.ToString("0.##") + " l/s";
                str += "\r\n" + Posizione;
                if (mode.viewmode == 3) str += "\r\nH=" + H.ToString("0.##") + " m\r\n";
            }
            else
            {
                // For every other Funzione, view mode 3 adds a Q line and a line with both H and
                // Pt. The plain H line that follows is always added.
                if (mode.viewmode == 3)
                {
                    str += "\r\nQ=" + Q.ToString("0.##") + " l/s";
                    str += "\r\nH=" + H.ToString("0.##") + " P=" + Pt.ToString("0.##") + " m";
                }
                str += "\r\nH=" + H.ToString("0.##") + " m";
            }
            return str;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string[] getConfigurationParametersForModify()
        {
            return new string[] {"Q","H"};
        }
        public override string[] getConfigurationParametersForCompare()
        {
            return new string[] { "Q", "H" };
        }
        /// <summary>
        /// Any variable name containing "Q" is recomputed from the linked consumption object and
        /// the incoming value is ignored. Every other name returns its value unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Contains("Q"))
            {
                return calcQ();
            }
            return value;
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            // Returns just these seven names; the base class list is not merged in.
            list.AddRange(new string[]{"SupServita","Qe","Qinc","XLog","YLog","ZLog","Tipologia"});
            return list.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome" + ";" + "Funzione" + ";" + "qt" + ";" + "qf" + ";" + "Altezza" + ";" + "H" + ";" + "Q";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null))
            {
                commands = new Dictionary<string, csiActionCommand>();
            }

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public static csiPozzettoGas add(csiComponent component, string Nome, double x, double y, double z,string funzione, double H, double Q)
        {
            // Funzione is set before H and Q so that checkH and checkQ judge them against the new
            // Funzione. In the other order, a valid H or Q could be refused with a message. An
            // empty Nome keeps the name setDefault assigned.
            csiPozzettoGas pozzetto = new csiPozzettoGas(component, 0);
            pozzetto.createDataRow();
            pozzetto.setDefault();
            if (!Nome.Equals("")) pozzetto.Nome = Nome;
            pozzetto.Funzione = funzione;
            pozzetto.X = x;
            pozzetto.Y = y;
            pozzetto.Z = z;

            pozzetto.H = H;
            pozzetto.Q = Q;
            component.addNewObject(pozzetto);
            return pozzetto;
        }

        public static csiPozzettoGas add(csiComponent component, point3D pt, string link, string linkPos)
        {
            // Uses the same registration steps as the overload above, but sets only X, Y and the
            // link fields. Z, Funzione, H and Q keep their defaults.
            csiPozzettoGas pozzetto = (csiPozzettoGas)component.getObject(284, 0);
            pozzetto.createDataRow();
            pozzetto.setDefault();
            pozzetto.setVar("X", pt.x );
            pozzetto.setVar("Y", pt.y);
            pozzetto.Link = link;
            pozzetto.LinkPos = linkPos;
            component.addNewObject(pozzetto);
            return pozzetto;
        }

        public static void addsToSchema(csiComponent component)
        {
            // Runs only for models whose extension contains "gasflux". Each object of type 553
            // that has coordinates in draw mode 4 gets a new node at its last vertex. The
            // segment's Origine is then set to that node's link name, after the node is
            // registered. Segments without coordinates get no node.
            if (component.getModelExt().Contains("gasflux"))
            {
                string Piano = "";
                if (component.getDataCount(400) > 0)
                {
                    // Piano is the Nome of the first object of type 400, when any exist. An empty
                    // result leaves each node's default Piano untouched.
                    Piano = component.getObject(400, 1).getVarS("Nome");
                }
                csiObject[] objs = component.getObjects(553);
                if(Equals(objs,null) || objs.Length == 0) return;
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiFlowSegment flow = objs[i-1] as csiFlowSegment;
                    flow.coords = flow.loadCoords(4);
                    if (Equals(flow.coords, null) || flow.coords.Length==0) continue;
                    csiPozzettoGas pozzetto = (csiPozzettoGas)component.getObject(284, 0);
                    pozzetto.createDataRow();
                    pozzetto.setDefault();
                    pozzetto.setX(4, flow.coords[flow.coords.Length - 1].x);
                    pozzetto.setY(4, flow.coords[flow.coords.Length - 1].y);
                    if(!Piano.Equals(""))pozzetto.Piano = Piano;
                    pozzetto.Tipologia = "POZZ-40x40";
                    component.addNewObject(pozzetto);
                    flow.setVar("Origine", pozzetto.getLinkName());
                }
            }
        }

        public override void OnChangeFunzione()
        {
            // These direct setVar calls bypass the H and Q property setters, so a reset never
            // raises the checkH or checkQ messages. "ispezione" and "confluenza" clear both
            // values, "erogazione" and "alimentazione" clear H, and "presa" clears Q.
            if (Funzione.Equals("ispezione"))
            {
                setVar("Q", 0);
                setVar("H", 0);
            }
            else if (Funzione.Equals("confluenza"))
            {
                setVar("Q", 0);
                setVar("H", 0);
            }
            else if (Funzione.Equals("erogazione"))
            {
                setVar("H", 0);
            }
            else if (Funzione.Equals("presa"))
            {
                setVar("Q", 0);
            }
            else if (Funzione.Equals("alimentazione"))
            {
                setVar("H", 0);
            }
        }
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            updateElementi(mode, 188);
            base.OnChangeBasePoint(mode,fromPt, toPt);
        }


        public bool checkH(double H)
        {
            // Zero is always accepted; a nonzero H passes only when Funzione is "presa". Returns
            // true when the value is accepted.
            string f = "";
            if (H != 0 && !Funzione.Equals("presa"))
            {
                f = "il pozzetto deve essere di presa";
            }
            if (!f.Equals(""))
            {
                csiActionCommand.ShowMessage(component, this, f);
            }
            return f.Equals("");
        }
        public override void forcesUpdate()
        {
            // Pt is the head above ground, H minus the ground level qt. For example, H=105.3 and
            // qt=100 store Pt=5.3.
            setVarD("Pt", H - qt);
        }

        public bool checkQ(double Q)
        {
            string f = "";
            // A nonzero Q passes only for "erogazione" or "alimentazione"; zero always passes.
            if (Q != 0 && !Funzione.Equals("erogazione") && !Funzione.Equals("alimentazione"))
            {
                f = "il pozzetto deve essere di erogazione o alimentazione" + "\r\n" + "con portate sempre positive";
            }
            if (!f.Equals(""))
            {
                csiActionCommand.ShowMessage(component, this, f);
            }
            return f.Equals("");
        }

        /// <summary>
        /// Computes Kp × Dotazione × Utenza / 86400, rounded to two decimals. Kp and Dotazione are
        /// project values resolved by path, and Utenza comes from the type-538 object whose
        /// Recapito is this node's link name. Example: Kp=2, Dotazione=250 and Utenza=100 give
        /// 50000/86400 = 0.5787, returned as 0.58. With no matching object the result is 0.
        /// </summary>
        public double calcQ()
        {
            double Qn = 0;
            double dotazione = csiParser.resolveD(component, "ProgettoReteAcquedotto.Dotazione");
            double Kp = csiParser.resolveD(component, "ProgettoReteAcquedotto.Kp");

            csiAreaConsumo area = (csiAreaConsumo)component.getObject(538, "Recapito", getLinkName());
            if (!Equals(area, null))
            {
                Qn = Math.Round(Kp * dotazione * area.Utenza / 86400, 2);
            }
            return Qn;
        }

        public int getNumElementiOut(int elem_type)
        {
            int num_elem = 0;
            for (int i = 1; i <= component.getDataCount(elem_type); i++)
            {
                csiEMTrasporto e = (csiEMTrasporto)component.getObject(elem_type, i);
                if (e.Origine.Equals(this.getLinkName()))
                    num_elem++;
            }
            return num_elem;
        }

        /// <summary>
        /// Walks indices 1 through getDataCount. An Origine match snaps an element's first vertex
        /// to this node's X,Y, and a Recapito match snaps its last vertex; an element matching both
        /// has both ends moved. Coordinates are saved for the current draw mode, and only changed
        /// elements are redrawn.
        /// </summary>
        public void updateElementi(csiDrawMode mode, int elem_type)
        {
            
            for (int i = 1; i <= component.getDataCount(elem_type); i++)
            {
                bool bChange = false;
                csiEMTrasporto e = (csiEMTrasporto)component.getObject(elem_type, i);
                e.loadCoords(mode.drawmode);
                if (e.Origine.Equals(getLinkName()) && !Equals(e.coords, null))
                {
                    e.coords[0].x = X;
                    e.coords[0].y = Y;
                    e.saveCoords(mode.drawmode, e.coords);
                    bChange = true;
                }
                if (e.Recapito.Equals(getLinkName()) && !Equals(e.coords, null))
                {
                    e.coords[e.coords.Length - 1].x = X;
                    e.coords[e.coords.Length - 1].y = Y;
                    e.saveCoords(mode.drawmode, e.coords);
                    bChange = true;
                }
                if(bChange) e.redraw(mode);
            }
        }


        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [DisplayName("Pressione sul terreno")]
        [Description("Pressione sul terreno")]
        [Category("D) " + "Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pt
        {
            // H - qt is recomputed on every read and stored through setVarD, whose result is
            // returned. Pt therefore has no setter and stays in step with H and qt.
            get { return setVarD("Pt", H-qt); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [DisplayName("Quota piezometrica")]
        [Description("Quota piezometrica")]
        [Category("D) " + "Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
            set
            {
                // When checkH refuses a value, the message is shown and the stored H is left
                // unchanged; Q below follows the same pattern with checkQ.
                if (checkH(value)) setVar("H", value);
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [FilterColor(true)]
        [DisplayName("Portata")]
        [Description("Portata di erogazione/carico")]
        [Category("D) " + "Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { if (checkQ(value)) setVar("Q", value); }
        }
    }
}
