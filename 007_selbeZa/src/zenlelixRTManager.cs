/*
 * Runs a timed real-time session for the component. Start sets a shared timer from the Polling
 * interval and raises the component's bEvHubRun flag. Each tick adds Polling seconds to Durata and
 * calls updateSignals, and Stop clears the flag and resets Durata. The commands built in
 * getCommands come back to ExecuteAction by title, which sends Start, Stop and the save command to
 * these methods; the save writes each signal's Origine to a file under the component's bin path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static selbeZa.csiCodiciOggetto;

namespace selbeZa
{
    public class csiRTManager : csiObject
    {
        /// <summary>
        /// Static, so every csiRTManager instance drives this same timer.
        /// </summary>
        public static System.Timers.Timer rtTimer =new System.Timers.Timer();
        public static string[] _ListofComunicazione = new string[]{ "EventHub"};
        public static string[] _ListofSelezione = new string[] { "Tutto il modello", "Esplora dati" };

        /// <summary>
        /// Starts null; csiSensor.init fills it with signal names, and csiSensor offers them as the
        /// choices for Segnale.
        /// </summary>
        public static string[] _ListofSignals = null;
        public const string catGenerale = "A) Generale";
        public const string catSegnali = "B) Segnali";
        public const string catMakeSegnali = "C) Creazione segnali";

        public csiRTManager(csiComponent component) : base(component, 0) { }
        public csiRTManager(csiComponent component, int index) : base(component, index) { init(); }
       
        #region inherited
 
        public override void init()
        {
            base.init();
            // A stored Polling of 0 is treated as unset and replaced with 30 seconds, so Start has
            // an interval it can use.
            if (this.Polling == 0)
                Polling = 30;  // 30 secondi

          }
        
        public override string objectName() { return "RTManager"; }
        public override int csiType() { return 378; }
        public override int getIcon(int mode) { return (int)mResources.RTManager; }

        public override bool isSingle() { return true; }
 
        #endregion

        [Description("Intervallo di polling in secondi"), Category(catGenerale)]
        public int Polling { get { return this.getVarI("Polling"); } set { this.setVar("Polling", value); } }
        [Description("Seleziona tutto il modello o una parte di esso"), Category(catGenerale),TypeConverter(typeof(objStringConverter))]
        public string Selezione { get { return this.getCheckString("Selezione", _ListofSelezione[0]); } set { this.setVar("Selezione", value); } }
  
        /// <summary>
        /// Each read counts the signal objects whose Tipo is analogico and stores that count with
        /// setVarI, whose result is returned for display.
        /// </summary>
        [DisplayName("Segnali analogici"), Description("Numero di segnali analogici"), Category(catSegnali)]
        public int NumAnalogici { get { return this.setVarI("NumAnalogici",component.getDataCount(csiType_Signal,"Tipo","analogico" )); } }

        [DisplayName("Segnali digitali"), Description("Numero di segnali digitali"), Category(catSegnali)]
        public int NumDigitali { get { return this.setVarI("NumDigitali", component.getDataCount(csiType_Signal,"Tipo","digitale")); } }

        /// <summary>
        /// Read-only here; Start and Stop reset it to 0, and each timer tick adds Polling to it.
        /// </summary>
        [SdM(uSdM.sec,uSdM.sec), DisplayName("Durata"), Description("Durata in secondi dall'inizio del real time"), Category(catSegnali)]
        public int Durata { get { return this.getVarI("Durata"); } }

         #region ActionCommand
        /// <summary>
        /// Adds four commands to what the base class returns, and starts from an empty dictionary
        /// if the base returns null. Start, Stop and the save command get the current count plus
        /// one, so with two base commands they become 3, 4 and 6. Esplora dati uses cmdExploreData
        /// instead. Titles are the dictionary keys, so a base command with the same title would
        /// make Add throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (object.Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(this.component, this);
            ac.cmd = cmds.Count+1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.objID = this.ID;
            ac.title = "Start";
            ac.icon = 304;
            ac.bDataEditView = true;
            cmds.Add(ac.title, ac);

            ac = new csiActionCommand(this.component, this);
            ac.cmd = cmds.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.objID = this.ID;
            ac.title = "Stop";
            ac.icon = 304;
            ac.bDataEditView = true;
            cmds.Add(ac.title, ac);

            ac = new csiActionCommand(this.component, this);
            ac.cmd = (int)cmdType.cmdExploreData;
            ac.ot_type = csiType();
            ac.title = "Esplora dati";
            ac.icon = (int)mResources.ExploreData;
            ac.bDataEditView = true;
            cmds.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = cmds.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.objID = this.ID;
            ac.title = "Salva configurazione Hub";
           cmds.Add(ac.title, ac);

            return cmds;
        }

        public void Start()
        {
            if (Polling == 0)
                return;

            // Polling is in seconds and Interval in milliseconds, so Polling 30 gives 30000.
            rtTimer.Interval = 1000 * Polling;
            // Removing the handler before adding it keeps a single subscription when Start is
            // called again on the same object.
            rtTimer.Elapsed -= new System.Timers.ElapsedEventHandler(rtTimer_Elapsed);
            rtTimer.Elapsed +=new System.Timers.ElapsedEventHandler(rtTimer_Elapsed);
            rtTimer.Start();
            setVarI("Durata", 0);
            component.bEvHubRun = true;
            component.UpdateViews(viewMode.viewData);
   
        }
        public void Stop()
        {
           component.bEvHubRun = false;
         rtTimer.Stop();
         setVarI("Durata", 0);
         component.UpdateViews(viewMode.viewData);
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless a SynchronizingObject
        /// is set, and this class sets none. With Polling 30, Durata reads 30, 60 and 90 after
        /// three ticks.
        /// </summary>
        void rtTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
             setVarI("Durata", Durata + Polling);
            updateSignals();
        }
        public void makeHubConfiguration(string filename)
        {
            // The StreamWriter constructor creates the file or overwrites it. The file holds a
            // header line followed by one Origine per signal, in the order getObjects returns
            // them.
            StreamWriter w = new StreamWriter(filename);
            if (w != null)
            {
                w.WriteLine("#Configurazione Hub: ");
              
                // foreach casts every object to csiSignal.
                csiObject[] objs = component.getObjects(csiType_Signal);
                if (!object.Equals(objs, null))
                {
                    foreach (csiSignal signal in objs)
                    {
              
                        w.WriteLine(signal.Origine);
                    }
                }
                w.Close();
            }
        }
        public void updateSignals()
        {
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommandKey turns the numeric action back into a title from a newly built command
            // dictionary, so the checks below compare titles.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Start"))
            {
               if (Polling >0)
                  Start();
                else
                  csiActionCommand.ShowMessage(component,this,"Polling=0");  
                return true;
            }
            if (cmd.Equals("Stop"))  
            {
                Stop();
                return true;
            }

            // Matched by prefix, so any title starting with Salva lands here. The file name is
            // appended to getBinPath() with no separator added.
            if (cmd.StartsWith("Salva"))
            {
                this.makeHubConfiguration(component.getBinPath() + "hub.config");
                return true;
            }

            return false;
        }


     #endregion
    #region TypeConverter
        /// <summary>
        /// Because the standard values are exclusive, the property grid offers only the listed
        /// entries; any other property gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
        
                  if(context.PropertyDescriptor.Name.Equals("TipoComunicazione"))
                      return new StandardValuesCollection(_ListofComunicazione);
                  if (context.PropertyDescriptor.Name.Equals("Selezione"))
                      return new StandardValuesCollection(_ListofSelezione);

                return null;
            }
         }

        #endregion
  }
}
