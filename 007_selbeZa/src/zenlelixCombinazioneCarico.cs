using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace selbeZa
{
    /// <summary>
    /// Load combination, with Nome guarded as a primary key by its setter.
    /// </summary>
    public class csiCombinazioneCarico : csiObject
    {
        public csiCombinazioneCarico(csiComponent component) : base(component) { }

        /// <summary>
        /// Only the indexed constructor runs init.
        /// </summary>
        public csiCombinazioneCarico(csiComponent component, int index) : base(component, index) { init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CombinazioneCarico";
        }

        public override string objectListName()
        {
            return "CombinazioniCarico";
        }

        public override int csiType()
        {
            return (int)AllType.RefCombinazioneCarico;
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException for other types. Nome goes through the key
            // check, so the copy keeps its own name if the check rejects it.
            csiCombinazioneCarico obj = (csiCombinazioneCarico)csiObj;
            Nome = obj.Nome;
            Descrizione = obj.Descrizione;
        }

        /// <summary>
        /// Metodo per la creazione delle condizioni di carico strutturali standard. La funzione scrive nel current layout
        /// utilizzato e non mantiene le coordinate esistenti, mantiene gli oggetti con lo stesso nome implementando
        /// i valori con quelli di default.
        /// </summary>
        /// <param name="component">Componente sul quale aggiungere i dati</param>
        public static void checkCombinazioniStructStandard(csiComponent component)
        {
            // Every stored load condition is deleted first, including user-defined ones, before
            // the eight standard conditions are written. Combinations are not cleared here.
            component.clearData((int)AllType.RefCondizioneCarico);
            csiCondizioneCarico.checkExists(component, "RESID", "Ambienti residenziali", 0.7, 0.5, 0.3, 2);
            csiCondizioneCarico.checkExists(component, "UFF", "Uffici", 0.7, 0.5, 0.3, 2);
            csiCondizioneCarico.checkExists(component, "AFFOLL", "Ambienti affollati", 0.7, 0.7, 0.6, 4);
            csiCondizioneCarico.checkExists(component, "COMM", "Ambienti ad uso commerciale", 0.7, 0.7, 0.6, 5);
            csiCondizioneCarico.checkExists(component, "BIBL", "Biblioteche", 1, 0.9, 0.8, 6);
            csiCondizioneCarico.checkExists(component, "PARK", "Parcheggi(auto peso <=30kN)", 0.7, 0.7, 0.6, 2.5);
            csiCondizioneCarico.checkExists(component, "PARK2", "Parcheggi(auto peso >30kN)", 0.7, 0.5, 0.3, 0);
            csiCondizioneCarico.checkExists(component, "COP", "Coperture", 0, 0, 0, 0);
            //                                                                                        SFP  G1   G2  Q1  W   E   SF
            csiCombinazioneCaricoSTR.checkExists(component, "QPERM", "Quasi permanente", 0.45, 1.6, 0.5, 0.9, 1, 0.9, 1, 0, 1, 0, 0);
            csiCombinazioneCaricoSTR.checkExists(component, "FREQ", "Frequente", 0.52, 1.6, 0.6, 0.9, 1, 0.9, 1, 0, 1, 0, 0);
            csiCombinazioneCaricoSTR.checkExists(component, "RARA", "Rara", 0.6, 1.6, 0.7, 0.9, 1, 0.9, 1, 0, 1, 0, 0);
            csiCombinazioneCaricoSTR.checkExists(component, "ULTIMA", "Ultima", 0.85, 1.6, 1, 0.9, 1.3, 0.9, 1.5, 0, 1.5, 0, 0);
            csiCombinazioneCaricoSTR.checkExists(component, "ULTIMAS", "Ultima sismica", 0.85, 1.6, 1, 1, 1, 1, 1, 1, 1, 1, 1);
        }

        // funzione creazione condizioni di carico geotecniche standard
        /// <summary>
        /// Metodo per la creazione delle condizioni di carico geotecniche standard
        /// </summary>
        /// <param name="component">Componente sul quale aggiungere i dati</param>
        /// <param name="bEraseAll">Indica se eliminare o meno i dati esistenti</param>
        public static void checkCombinazioniGeoStandard(csiComponent component, bool bEraseAll)
        {
            // With bEraseAll false this method changes nothing. With true it only deletes the
            // geotechnical combinations and creates none.
            if (bEraseAll) component.clearData((int)AllType.RefCombinazioneCaricoGeo);
        }
        
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get {
                
                return getVarS("Nome");
            }
            set
            {
                // A rejected name is not stored: the previous name stays and showPrimaryKey is
                // called.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        [Position(2, 2, 2)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

    }
}
