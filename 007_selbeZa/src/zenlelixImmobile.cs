/*
 * Defines the Immobile object type (type code 412) on top of csiObject, storing Nome, Descrizione
 * and Prezzo through the base class's named variables. The computed properties Unità and
 * Superficie query the component for type-406 objects linked by this object's Nome. Each read of
 * those properties also writes the result back into the variable store. Validation rejects an
 * empty Nome and, on insert, a Nome already in use. getCommands exposes a single 3D drawing
 * command, and draw walks every type-406 object in the component by 1-based index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiImmobile : csiObject
    #region Initialize
    {
        /// <summary>
        /// This constructor skips init, while the index-based ones call it unless bInit is false.
        /// </summary>
        public csiImmobile(csiComponent component) : base(component) { }
        public csiImmobile(csiComponent component, int index) : base(component, index) { init(); }
        public csiImmobile(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void init()
        {
        }
        public override string objectName() { return "Immobile"; }
        public override string objectListName() { return "Immobili"; }
        public override int csiType() { return 412; }
        public override int getIcon(int mode) { return 194; }
        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate-name lookup runs only on insert and before the empty-name test, so an
            // insert with an empty Nome reports "Nome già utilizzato" if another stored object
            // already has an empty Nome.
            if (mode == checkMode.insert)
                if (this.component.getDataCount(this.csiType(), "Nome", this.Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
            
            // Runs in every check mode, so an update that clears the name is also rejected.
            if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }
        #endregion

        public int getNumUnità ()
        {
            // Asks the component for type-406 objects, passing the field name "Immobile" and this
            // object's Nome, so the result depends on units storing the Nome string.
            csiObject[] pUU = this.component.getObjects(406, "Immobile", this.Nome);
            // A null result from the lookup counts as zero units.
            if (pUU == null) return 0;
            return pUU.Length;
        }

       
        public double getSuperficie()
        {
            double Total = 0;
            csiObject[] pUU = this.component.getObjects(406, "Immobile", this.Nome);
            // Uses the same type-406 lookup as getNumUnità and returns 0 when nothing is found.
            if (pUU == null) return 0;
            return Total;
        }

        #region Attributi Variabili in CSIWIN

        /// <summary>
        /// Descrizione: Nome
        /// </summary>
        [Description("Nome"), Category("A) Generale")]
        public string Nome
        {
            get { return this.getVarS("Nome"); }
            set { this.setVar("Nome", value); }
        }
        /// <summary>
        /// Descrizione: Descrizione
        /// </summary>
        [Description("Descrizione")]
        [Category("A) Generale")]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return this.getVarS("Descrizione"); }
            set { this.setVar("Descrizione", value); }
        }
      
        #endregion

        #region Attributi Variabili TAG in CSIWIN

        /// <summary>
        /// Cifra del prezzo per mq
        /// </summary>
        [Description("Prezzo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Prezzo
        {
            get { return this.getVarD("Prezzo"); }
            set { this.setVar("Prezzo", value); }
        }
        #endregion
        #region Attributi Calcolati in selbeZa
        
        /// <summary>
        /// Numero di unità immobiliari
        /// </summary>
        [Description("Numero di unità immobiliari")]
        [Category("A) Generale")]
        [Position(99, 1, 0)]
        public int Unità
        {
            get
            {
                int pUnitS = this.getNumUnità();
                // Each read stores the fresh count under "Unità", so the stored variable matches
                // the value last read.
                this.setVar("Unità", pUnitS);
                return pUnitS;
            }
        }

        /// <summary>
        /// Superficie totale delle unità immobiliari
        /// </summary>
        [Description("Superficie")]
        [Category("C) Geometria")]
        [Position(99, 1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get
            {
                double pUnitS = this.getSuperficie();
                // As with Unità, every read overwrites the stored "Superficie" variable with the
                // value just computed.
                this.setVar("Superficie", pUnitS);
                return pUnitS;
            }
        }
        #endregion

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Dictionary.Add throws on a repeated key, so every command needs its own display
            // name.
            Dictionary<string, csiActionCommand> tmp = new Dictionary<string, csiActionCommand>();
            csiActionCommand tmpA = null;

            tmpA = new csiActionCommand(component, this);
            tmpA.cmd = 5;
            tmpA.ot_type = csiType();
            // The command carries both the type code and this object's ID, which identify the
            // object to act on.
            tmpA.objID = ID;
            tmpA.drawmode = (int)csiDrawMode.Draw3d;
            tmp.Add("Disegna 3D", tmpA);
            return tmp;
        }

        public override void draw(csiDrawMode mode)
        {
            csiUnitaImmobiliare pUI;
            int I = 1;
            // The count covers all type-406 objects in the component, not only those whose
            // Immobile field matches this Nome.
            int N = component.getDataCount(406);
            // Indices run from 1 to N inclusive. The cast throws if any type-406 object is not a
            // csiUnitaImmobiliare.
            while (I <= N)
            {
                pUI = (csiUnitaImmobiliare)this.component.getObject(406, I);
                I++;
            }
        }
    }
}
