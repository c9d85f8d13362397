using System;
using System.Collections.Generic;
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// One comparison row: the value of Parametro in the model (Valore0) and in up to five
    /// configurations (Valore1 to Valore5), all stored as strings.
    /// </summary>
    public class csiVoceConfronto : csiObject
    {
        /// <summary>
        /// This overload skips init(), unlike the one taking an index; add() uses it and then
        /// creates the data row itself.
        /// </summary>
        public csiVoceConfronto(csiComponent component) : base(component, 0)
        {
        }
        public csiVoceConfronto(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiVoceConfronto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        #region override
        //inizializza l'oggetto
        public override void init()
        {
            base.init();
        }
        //imposta parametri di default
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        //ritorna il nome dell'oggetto csi
        public override string objectName()
        {
            return "VoceConfronto";
        }
        //ritorna il nome dell'oggetto csi (al plurale)
        public override string objectListName()
        {
            return "Confronto";
        }
        //ritorna il tipo dell'oggetto csi
        public override int csiType()
        {
            return 285;
        }
        //restituisce i vincoli che sono soddisfatti dall'oggetto
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// copia l'oggetto carsObj
        /// </summary>
        /// <param name="csiObj">oggetto da copiare</param>
        public override void copyFrom(csiObject csiObj)
        {
            csiVoceConfronto o = (csiVoceConfronto)csiObj;
        }
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            // Hide Valore(n) when there are fewer than n objects of type 156, so the grid shows
            // one field per existing configuration. For example, 3 such objects hide Valore4 and
            // Valore5. Valore0 and Valore1 are never hidden here, even when the count is 0.
            int xMaximum = component.getDataCount(156);
            if (xMaximum < 5) list.Add("Valore5");
            if (xMaximum < 4) list.Add("Valore4");
            if (xMaximum < 3) list.Add("Valore3");
            if (xMaximum < 2) list.Add("Valore2");

            return list.ToArray();
        }
        /* Aggiunge una voce
         * list[0] Parametro
         * list[1] Valore modello
         * list[2] Valore1
         * list[3] Valore2
         * list[4] Valore3
         * list[5] Valore4  
         * list[6] Valore5 */
        public static csiVoceConfronto add(csiComponent component, string[] list)
        {
            // The data row is created before setDefault and the setters below, all of which write
            // through setVar.
            csiVoceConfronto obj = new csiVoceConfronto(component);
            obj.createDataRow();
            obj.setDefault();
            // Each slot is optional. A shorter array leaves the later values at their defaults,
            // and entries past the seventh are ignored. For example, {"P", "10", "12"} sets only
            // Parametro, Valore0 and Valore1.
            if (list.Length > 0) obj.Parametro = list[0];
            if (list.Length > 1) obj.Valore0 = list[1];
            if (list.Length > 2) obj.Valore1 = list[2];
            if (list.Length > 3) obj.Valore2 = list[3];
            if (list.Length > 4) obj.Valore3 = list[4];
            if (list.Length > 5) obj.Valore4 = list[5];
            if (list.Length > 6) obj.Valore5 = list[6];
            component.addNewObject(obj);
            return obj;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // The base may return null. An empty dictionary keeps the Add below valid.
            if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiAction.ExecCommand;//in generale il campo con enum di azioni + tutti quelli già previsti (vedi csiObject)
            cmd.ot_type = csiType();//per questo comando nel csiObject impostare ot_type uguale a quella del figlio
            cmd.objID = ID;//per questo comando nel csiObject impostare objID uguale a quella del figlio
            cmd.title = "Grafici";//mostra la voce di menu di questo comando
            cmd.icon = 250;//icona del comando
            cmd.bDataListView = true;
            cmd.bListAction = true;//abilita il comando nel menu della lista (listview)
            cmd.bNoObjAction = true;//abilita il comando nel menu quando non si ha nessun oggetto selezionato (sfondo)
            // The title is the dictionary key, so Add throws if the base already returned a
            // command named "Grafici".
            commands.Add(cmd.title, cmd);

            return commands;
        }
        #endregion
        /// <summary>
        /// Parametro da riportare che si vuole controllare
        /// </summary>
        [DisplayName("Parametro da raffrontare")]
        [Description("Parametro da raffrontare")]
        [Category("A) Generale")]
        public string Parametro
        {
            get { return getVarS("Parametro"); }
            set { setVar("Parametro", value); }
        }
        /// <summary>
        /// Valore del parametro nel modello
        /// </summary>
        [DisplayName("Valore modello")]
        [Description("Valore del parametro nel modello")]
        [Category("A) Generale")]
        public string Valore0
        {
            get { return getVarS("Valore0"); }
            set { setVar("Valore0", value); }
        }
        /// <summary>
        /// Valore del parametro nella configurazione 1
        /// </summary>
        [DisplayName("Valore configurazione 1")]
        [Description("Valore del parametro nella configurazione 1")]
        [Category("A) Generale")]
        public string Valore1
        {
            get { return getVarS("Valore1"); }
            set { setVar("Valore1", value); }
        }
        /// <summary>
        /// Valore del parametro nella configurazione 2
        /// </summary>
        [DisplayName("Valore configurazione 2")]
        [Description("Valore del parametro nella configurazione 2")]
        [Category("A) Generale")]
        public string Valore2
        {
            get { return getVarS("Valore2"); }
            set { setVar("Valore2", value); }
        }
        /// <summary>
        /// Valore del parametro nella configurazione 3
        /// </summary>
        [DisplayName("Valore configurazione 3")]
        [Description("Valore del parametro nella configurazione 3")]
        [Category("A) Generale")]
        public string Valore3
        {
            get { return getVarS("Valore3"); }
            set { setVar("Valore3", value); }
        }
        /// <summary>
        /// Valore del parametro nella configurazione 4
        /// </summary>
        [DisplayName("Valore configurazione 4")]
        [Description("Valore del parametro nella configurazione 4")]
        [Category("A) Generale")]
        public string Valore4
        {
            get { return getVarS("Valore4"); }
            set { setVar("Valore4", value); }
        }
        /// <summary>
        /// Valore del parametro nella configurazione 5
        /// </summary>
        [DisplayName("Valore configurazione 5")]
        [Description("Valore del parametro nella configurazione 5")]
        [Category("A) Generale")]
        public string Valore5
        {
            get { return getVarS("Valore5"); }
            set { setVar("Valore5", value); }
        }
        public override string[] getChartList()
        {
            return new string[] { "Raffronto" };
        }
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData ret = null;
            ret = new csiChartData();
            ret.Title = "Raffronto";

            // One bar series per comparison row in the component. The loop bound is inclusive:
            // point 0 is the model value and points 1..N are the N configurations. For example, 3
            // configurations give points 0 to 3, read from Valore0 to Valore3.
            csiObject[] _mPale = component.getObjects(156);
            foreach (csiObject oP in component.getObjects(csiType()))
            {
                csiSeriesDataChart sd = new csiSeriesDataChart(oP.getVarS("Parametro"), "Configurazioni", "Valori", csiChartType.Bar);
                for (int xP = 0; xP <= _mPale.Length; xP++)
                    sd.addPoint(xP, oP.getVarD("Valore" + xP));
                ret.addSeries(sd);
            }

            return ret;
        }
    }
}
