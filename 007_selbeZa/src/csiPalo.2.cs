using System;

namespace selbeZa
{

    /// <summary>
    /// Classe per la gestione dei pali per fondazioni profonde
    /// </summary>
    public class csiPalo : csiElement
    {
        private const string catGenerale = "A) Generale";
        private const string catGeometria = "G) Geometria";
        private const string catRisultati = "R) Risultati";

        
        /// <summary>
        /// Costruttore di oggetto palo
        /// </summary>
        /// <param name="component">componente</param>
        public csiPalo(csiComponent component)
          : base(component, 0)
        {
        }
        /// <summary>
        /// Costruttore di palo
        /// </summary>
        /// <param name="component">Componente</param>
        /// <param name="index">Indice di riga (1...n)</param>
        public csiPalo(csiComponent component, int index)
          : base(component, index)
        {
            init();
        }
        public csiPalo(csiComponent component, int index, bool bInit)
          : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Setta la riga con i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // The template object is copied first, so its position and type are applied before the
            // name and the pile sizes below override them.
            copyFrom(component.getObject(this.csiType()));
            Nome = component.getNextName(csiType(), "");

            //si dimensiona il palo come quello per palificate
            if (this.getExt().Equals("pali"))
            {
                // Only the first Palificata record is consulted; when none exists the pile keeps
                // the sizes copied from the template.
                csiPalificata palificata = (csiPalificata)component.getObject((int)enumElementType.Palificata,1);
                if (palificata != null)
                {
                    // DiamPali is cast to double, so its own type may differ from this property's.
                    this.Diametro = (double)palificata.DiamPali;
                    this.Lunghezza = palificata.Lunghezza;
                }
            }


        }

        /// <summary>
        /// Inizializzazione
        /// </summary>
        public override void init()
        {
            base.init();
            // The floor check runs on every full construction; the constructor with bInit false
            // skips it, as does the one-argument constructor.
            csiEdificio.checkPiani(component);
        }

        /// <summary>
        /// Copia dell'oggetto nell'oggetto corrente
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            // Only a csiPalo can be passed in; any other csiObject makes this cast throw
            // InvalidCastException.
            csiPalo F = (csiPalo)csiObj;
            // The name is reset to the ID rather than copied, because the name must be unique (see
            // getCheck).
            Nome = ID.ToString();
            // The copy is placed one unit off the source in X and Y so that it does not sit
            // exactly on top of it.
            X = F.X + 1;
            Y = F.Y + 1;
            setRotZ(F.getRotZ());
            Tipologia = F.Tipologia;
        }

        /// <summary>Nome dell'oggetto</summary>
        public override string objectName()
        {
            return "Palo";
        }

        /// <summary>Nome dell'oggetto</summary>
        public override string objectListName()
        {
            return "Pali";
        }

        /// <summary>
        /// Tipo di oggetto
        /// </summary>
        /// <returns>Tipo di oggetto</returns>
        public override int csiType()
        {
            return (int)enumElementType.Palo;
        }

        /// <summary>
        /// Oggetto parente
        /// </summary>
        /// <returns></returns>
        public override int csiParent()
        {
            return (int)enumElementType.System;
        }

        public override string getBlockRef(int drawnum)
        {
            return component.getBlocksPath() + @"Palo.dwg";
        }

        /// <summary>
        /// Indice della icona di rappresentazione (da 0 a ..)
        /// </summary>
        /// <returns>Indice</returns>
        public override int getIcon(int mode)
        {
            return (int)enumIcon.Palo;
        }

        /// <summary>
        /// Restituisce il tooltip da visualizzare come annotazione del cad o nell'oggetto gis
        /// </summary>
        /// <param name="mode">Modalità di generazione</param>
        /// <returns>Tooltip</returns>
        public override string getTooltip(csiDrawMode mode)
        {
            return "Palo " + Nome;
        }

        /// <summary>
        /// Verifica se il nuovo Record è corretto
        /// </summary>
        /// <param name="mode">Tipologia del controllo</param>
        /// <returns>Messaggio di errore</returns>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // The unique-name check runs only on insert. On edit, only the empty-name rule
                // below applies.
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
            }
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Volume occupato dall'elemento
        /// </summary>
        /// <returns>Volume</returns>
        public override double getVolume()
        {
            // Volume of a solid cylinder: length times the circle area pi*d²/4. Example: d=0.6 and
            // L=10 give about 2.83.
            return Lunghezza * (Math.PI * Diametro * Diametro / 4);
        }

        /// <summary>
        /// Lunghezza del palo
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public override double getLunghezza(int drawmode)
        {
            return Lunghezza;
        }
     

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiCommands.csiListCommand)
            {
                if (ac.mode == 0)
                {
                    // These are the columns of the list view, in order; each name must match a
                    // property of this class.
                    ac.columns = "Nome;X;Y;Diametro;Lunghezza";
                }
            }
            return ac;
        }

        private class objStringConverter : System.ComponentModel.StringConverter
        {


            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Exclusive standard values are declared, but the collection returned is null.
                return null;
            }

        }

        
        #region Lista Proprietà

        /// <summary>Diametro</summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Diametro")]
        [System.ComponentModel.Description("Diametro del palo")]
        [System.ComponentModel.Category(catGeometria)]
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }

        /// <summary>Lunghezza</summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Lunghezza")]
        [System.ComponentModel.Description("Diametro del palo")]
        [System.ComponentModel.Category(catGeometria)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        /// <summary>Sforzo Normale</summary>
        [System.ComponentModel.Description("Sforzo normale [kN]")]
        [System.ComponentModel.Category(catRisultati)]
        public double N
        {
            get { return getVarD("N"); }
            set { setVar("N", value); }
        }

        /// <summary>Componente del taglio lungo X</summary>
        [System.ComponentModel.Description("Componente del taglio lungo X [kN]")]
        [System.ComponentModel.Category(catRisultati)]
        public double Tx
        {
            get { return getVarD("Tx"); }
            set { setVar("Tx", value); }
        }

        /// <summary>Componente del taglio lungo Y</summary>
        [System.ComponentModel.Description("Componente del taglio lungo Y [kN]")]
        [System.ComponentModel.Category(catRisultati)]
        public double Ty
        {
            get { return getVarD("Ty"); }
            set { setVar("Ty", value); }
        }
        #endregion
    }
}
