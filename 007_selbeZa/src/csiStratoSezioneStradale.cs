namespace selbeZa
{
	/// <summary>
	/// Road section layer that holds only a Nome. It draws nothing, and its check always passes.
	/// </summary>
	public class csiStratoSezioneStradale : csiObject
	{
		#region costruttori e overrides
		/// <summary>
		/// This overload does not call init(), unlike the one that takes an index.
		/// </summary>
		public csiStratoSezioneStradale(csiComponent component) : base(component)
		{
		}

		public csiStratoSezioneStradale(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiStratoSezioneStradale(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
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
		#endregion

		#region Variabili Oggetto: Categoria Generale
		[System.ComponentModel.Description("Nome")]
		[System.ComponentModel.Category("A) Generale")]
		public string Nome
		{
			get => getVarS("Nome");
			set => setVar("Nome", value);
		}
		#endregion

		#region Metodi: Generali
		/// <summary>
		/// accede alla funzione di restituzione del nome dell'oggetto
		/// </summary>
		/// <returns>restituisce una stringa che identifica univocamente l'oggetto</returns>
		public override string objectName()
		{
			return "StratoSezioneStradale";
		}

		// specifica nome della lista degli elementi
		public override string objectListName()
		{
			return "StratiSezioneStradale";
		}

		// accede alla funzione di restituzione del tipo dell'oggetto
		public override int csiType()
		{
			return 601;
		}

		public override int getIcon(int mode)
		{
			return 1110;
		}

		/// <summary>
		/// accede alla funzione di controllo di un oggetto 
		/// </summary>
		/// <param name="mode">modalit&#224; di controllo</param>
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		#endregion
	}
}
