/*
 * Drives a wastewater treatment plant design module. It registers the plant and its
 * treatment-stage object types, builds instances by type code, limits the plant, the Normativa
 * object and the stage types to one instance each on load, and allows tree nodes only for stages
 * enabled on the main plant. calculate is the core: it recalculates each enabled stage and writes
 * a text report into the shared message list. It also sets flows on the pipes joining the stages,
 * adds up power, energy and area, estimates effluent concentrations and checks them against
 * limits. The main plant is always looked up as type otw_ImpiantoDepurazione at index 1.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Windows.Forms;
using System.Data.OleDb;

namespace selbeZa
{
	public class zenlelixDepMod : zenlelixComponent
	{
		/// <summary>
		/// Filled lazily by checkModel the first time it is null.
		/// </summary>
		private zenlelixTerritorio territorio;
		
		/// <summary>
		/// Passes an empty string as the base constructor's second argument.
		/// </summary>
		public zenlelixDepMod(string path)
		:base(path,"")
		{
		}
		public override void registerObjects()
		{
			base.registerObjects();

			// Registers prototype instances built with only the component; indexed instances are
			// created later by getObject.
			registerObject(new zenlelixImpiantoDepurazione( this ));
			registerObject(new zenlelixCollettoreScarico(this));
			registerObject(new zenlelixPozzettoFogna( this ));
			registerObject(new zenlelixSollevamento( this ));
			registerObject(new zenlelixScaricatore( this ));
			registerObject(new zenlelixVascaAccumulo( this ));
			registerObject(new zenlelixDepGrigliatura( this ));
			registerObject(new zenlelixDepDissabbiatura(this));
			registerObject(new zenlelixDepSollevamento(this));
			registerObject(new zenlelixDepSedimentazionePrimaria(this));
			registerObject(new zenlelixDepOssidazione(this));
			registerObject(new zenlelixDepSedimentazioneSecondaria(this));
			registerObject(new zenlelixDepClorazione(this));
			registerObject(new zenlelixDepContattoStabilizzazione(this));
			registerObject(new zenlelixDepPreispessimento(this));
			registerObject(new zenlelixDepDigestioneAerobica(this));
			registerObject(new zenlelixDepDigestioneAnaerobica(this));
			registerObject(new zenlelixDepStabilizzazioneChimica(this));
			registerObject(new zenlelixDepNormativa(this));

			// wizardData is cleared before the subcomponents register and rebuilt afterwards only
			// if still null, so a subcomponent that assigns it during its own registerObjects
			// keeps that value.
			if(!object.Equals(wizardData,null)) wizardData=null;

			// Null entries are skipped; each subcomponent is bound to this module with
			// setComponent before it registers, so its objects belong here.
			foreach (ISubComponent subcomponent in subComponents )
			{
				if(!object.Equals(subcomponent,null))
				{
					subcomponent.setComponent( this );
					subcomponent.registerObjects();
				}
			}
			// The data set is created only after this module's types and every subcomponent's
			// types are registered.
			createDataSet();
			if( object.Equals( wizardData, null ) ) wizardData = new zenlelixWizardDataImpianto( this );
			// Each registration starts with a fresh, empty warnings list.
			warnings = new List<zenlelixObjectMsgLink>();

		}
		public override zenlelixObject getObject(int ot_type, int index, bool bInit)
		{
			zenlelixObject m = null;
			// Stage types pass true as the third constructor argument. Plant, pipe-network and
			// Normativa types do not. Any code not listed falls through to the base
			// implementation.
			switch( ot_type )
			{
			case objectType.otw_ImpiantoDepurazione:          	m = new zenlelixImpiantoDepurazione( this , index ); break;
            case objectType.otw_Collettore:                     m = new zenlelixCollettoreScarico(this, index); break;
			case objectType.otw_PozzettoFogna:                	m = new zenlelixPozzettoFogna( this , index ); break;
			case objectType.otw_VascaAccumulo:				  	m = new zenlelixVascaAccumulo( this , index ); break;
			case objectType.otw_ScaricatoreDiPiena:           	m = new zenlelixScaricatore( this); break;
			case objectType.otw_Sollevamento:                 	m = new zenlelixSollevamento( this , index ); break;
			case objectType.miww_Grigliatura:					m = new zenlelixDepGrigliatura( this , index , true); break;
			case objectType.miww_Dissabbiatura:					m = new zenlelixDepDissabbiatura( this , index , true); break;
			case objectType.miww_StazioneSollevamentoDep:		m = new zenlelixDepSollevamento( this , index , true); break;
			case objectType.miww_SedimentazionePrimaria:		m = new zenlelixDepSedimentazionePrimaria( this , index , true); break;
			case objectType.miww_Ossidazione:					m = new zenlelixDepOssidazione( this , index , true ); break;
			case objectType.miww_SedimentazioneSecondaria:		m = new zenlelixDepSedimentazioneSecondaria(this , index , true ); break;
			case objectType.miww_Clorazione:					m = new zenlelixDepClorazione( this , index , true ); break;
			case objectType.miww_ContattoStabilizzazione:       m = new zenlelixDepContattoStabilizzazione( this , index , true ); break;
			case objectType.miww_Preispessimento:               m = new zenlelixDepPreispessimento( this , index , true ); break;
			case objectType.miww_DigestioneAerobica:            m = new zenlelixDepDigestioneAerobica( this , index , true ); break;
			case objectType.miww_DigestioneAnaerobica:          m = new zenlelixDepDigestioneAnaerobica( this , index , true ); break;
			case objectType.miww_StabilizzazioneChimica:        m = new zenlelixDepStabilizzazioneChimica( this , index , true ); break;
			case objectType.miww_Normativa:						m = new zenlelixDepNormativa( this , index ); break;
			default: m = base.getObject(ot_type,index,bInit); break;
			}
			// A data row is created for every non-null result, including objects returned by the
			// base.
			if(!object.Equals(m,null))m.createDataRow();
			return m;
		}

		public override void onLoad(bool bNew)
		{
			base.onLoad(bNew);
			// Fourteen single-instance checks: the plant, Normativa and twelve stage types.
			checkSingleObj(objectType.otw_ImpiantoDepurazione);
			checkSingleObj(objectType.miww_Normativa);
			checkSingleObj(objectType.miww_Grigliatura);
			checkSingleObj(objectType.miww_Dissabbiatura);
			checkSingleObj(objectType.miww_StazioneSollevamentoDep);
			checkSingleObj(objectType.miww_SedimentazionePrimaria);
			checkSingleObj(objectType.miww_Ossidazione);
			checkSingleObj(objectType.miww_SedimentazioneSecondaria);
			checkSingleObj(objectType.miww_Clorazione);
			checkSingleObj(objectType.miww_ContattoStabilizzazione);
			checkSingleObj(objectType.miww_Preispessimento);
			checkSingleObj(objectType.miww_DigestioneAerobica);
			checkSingleObj(objectType.miww_DigestioneAnaerobica);
			checkSingleObj(objectType.miww_StabilizzazioneChimica);
			// After the checks, the plant at index 1 becomes the current object and is cached as
			// mainObject.
			setCurrentObject(objectType.otw_ImpiantoDepurazione,1);
			mainObject = getObject(objectType.otw_ImpiantoDepurazione,1);
			// Cleared last so the freshly loaded model starts unmodified, whatever the steps above
			// changed.
			setModified(false);
		}
		public override void initializeAccessSchema(string schemaName)
		{
			base.initializeAccessSchema(schemaName);

			// Runs after the base schema is initialised; null subcomponents are skipped.
			foreach (ISubComponent subcomponent in subComponents )
			{
				if(!object.Equals(subcomponent,null)) subcomponent.initializeAccessSchema();
			}
		}
		public override string getVersion()
		{
			return "1.0.1";
		}
		public override string getInfo()
		{
			return "ImpiantoDepurazione";
		}
		public override int getCodeApp()
		{
			return WinPackage.depmod;
		}
		public override string getDriverName()
		{
			return "DepMod";
		}

		public override int getRootImage()
		{
			return (int)iconsys.iw_DepModel;
		}
		public override zenlelixObject getMainObject()
		{
			// Looks the plant up again on every call through the two-argument getObject, rather
			// than returning the mainObject field set in onLoad.
			return getObject( objectType.otw_ImpiantoDepurazione, 1);
		}
		/// <summary>
		/// Cached plant, filled by checkModel; calculate declares a local of the same name, so it
		/// never reads this field.
		/// </summary>
		private zenlelixImpiantoDepurazione    impianto;
		public override bool canAddNode(zenlelixDataNode node)
		{
			// The cast throws InvalidCastException if the main object is not a
			// zenlelixImpiantoDepurazione.
			zenlelixImpiantoDepurazione mainObj = (zenlelixImpiantoDepurazione)getMainObject();
			if( object.Equals( mainObj, null ) == false )
			{
                // Thirteen node types are each gated by the plant flag of the same stage, so a
                // node for a disabled stage cannot be added. Every other type, and the case with
                // no plant, falls through to the base rule.
                if (node.ot_type == objectType.miww_PercolatoriDenitr )
				{
                    return mainObj.FiltriPercolatori;
                }
                if (node.ot_type == objectType.miww_StrippaggioAzoto )
                {
                    return mainObj.StrippaggioAzoto;
                }
                if (node.ot_type == objectType.miww_Disoleazione )
                {
                    return mainObj.Disoleazione;
                }
                if (node.ot_type == objectType.miww_Sfioratore )
                {
                    return mainObj.Sfioratore;
                }
                if (node.ot_type == objectType.miww_SedimentazionePrimaria )
				{
					return mainObj.SedimentazionePrimaria;
				}
				if (node.ot_type == objectType.miww_SedimentazioneSecondaria )
				{
					return mainObj.SedimentazioneSecondaria;
				}
				if (node.ot_type == objectType.miww_Preispessimento )
				{
                    return mainObj.Preispessimento;
				}
                if( node.ot_type == objectType.miww_StabilizzazioneChimica )
				{
                    return mainObj.StabilizzazioneChimica;
				}
                if (node.ot_type == objectType.miww_DigestioneAerobica)
				{
                    return mainObj.DigestioneAerobica;
				}
                if (node.ot_type == objectType.miww_DigestioneAnaerobica)
				{
                    return mainObj.DigestioneAnaerobica;
				}
                if (node.ot_type == objectType.miww_ContattoStabilizzazione)
                {
                    return mainObj.ContattoStabilizzazione;
                }
                if (node.ot_type == objectType.miww_Denitrificazione)
                {
                    return mainObj.Denitrificazione;
                }
                if (node.ot_type == objectType.miww_Ossidazione)
                {
                    return mainObj.Ossidazione;
                }

			}
            return base.canAddNode(node);
		}
		public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			zenlelixActionCommand cmd = new zenlelixActionCommand(this,sender);
			base.ExecuteAction(sender,action,param1,param2, param3);
		}

		public void checkModel()
		{
			// Each reference is fetched only while it is still null, so repeated calls keep the
			// first objects found.
			if(object.Equals(impianto,null)) impianto = (zenlelixImpiantoDepurazione)getObject(objectType.otw_ImpiantoDepurazione,1);
			if(object.Equals(territorio,null)) territorio = (zenlelixTerritorio)getObject(objectType.otb_Territorio,1);
		}
		public List<zenlelixObjectMsgLink> check()
		{
			// Messages are cleared first. The confirmation is added only if getCountMessages then
			// reports none, and the shared list is returned.
			clearMessages();
			if(getCountMessages()==0) addMessage("controllo impianto effettuato");
			return messages;
		}
		public List<zenlelixObjectMsgLink> calculate(int mode)
		{
            // Returns null when there is no plant at index 1; otherwise it rebuilds the report
            // from scratch and returns the shared messages list.
            zenlelixImpiantoDepurazione impianto = (zenlelixImpiantoDepurazione)getObject(objectType.otw_ImpiantoDepurazione,1);
			if(object.Equals(impianto,null))return null;
			// Runs before any of the plant's o* stage references below is read.
			impianto.setModelObjects();
			clearMessages();
			// Stays false until the last step, so an exception partway through leaves the module
			// marked as not calculated.
			bCalculate=false;
			addMessage("#### C A R A T T E R I S T I C H E   G E N E R A L I");
			addMessage("Tipo di impianto: "+impianto.Tipo);
			addMessage("Tipo di fognatura: "+impianto.TipoFognatura);
			addMessage("Abitanti equivalenti: "+impianto.ab.ToString());
			addMessage("#### C A R A T T E R I S T I C H E   L I Q U A M I   I N   I N G R E S S O");
			addMessage("Carico idraulico[g/l /(abxd)]: "+impianto.Cidr.ToString());
			addMessage("Carico organico[gBDO5 /(abxd)]: "+impianto.Co.ToString());

			// Progress is set to 30 and then straight to 80, with labels, before the water line is
			// reported.
			executeProcess=30;
			executeProcessLabel="Calcolo impianto";
			executeProcess=80;
			executeProcessLabel="Verifica idraulica elementi";
			addMessage("#### L I N E A   A C Q U E");
			// Running totals: Etot is annual energy, Ctot installed power and StotEq footprint
			// area, in the units given by the summary labels further down.
			double Etot = 0;
			double Ctot = 0;
			double StotEq = 0;
			double DP=0;
			// Each stage block needs both the plant flag and a non-null stage reference.
			// recalc("@calc") runs before any output is read, so the report shows fresh values.
			if(impianto.Grigliatura && !object.Equals(impianto.oGrigliatura,null))
			{
				impianto.oGrigliatura.recalc("@calc");
				addMessage("#### COMPARTO GRIGLIATURA", impianto.oGrigliatura);
				addMessage("Adduzione tubazione [mm]: "+ExtConvert.ToString(impianto.oGrigliatura.D)+" pendenza [m/m]: "+ExtConvert.ToString(impianto.oGrigliatura.Pendenza));
        				addMessage("Verifica Qmax: "+impianto.oGrigliatura.Verifica1);
        				addMessage("Verifica Vmax: "+impianto.oGrigliatura.Verifica2);
        				addMessage("Verifica Qnera: "+impianto.oGrigliatura.Verifica3);
        				addMessage("Verifica a griglia pulita: "+impianto.oGrigliatura.Verifica4);
        				addMessage("Verifica a griglia sporca: "+impianto.oGrigliatura.Verifica5);
                Etot += 0.0;
                // Screening adds a fixed 0.5 to power and 10 to area, whatever its size.
                Ctot += 0.5;
                StotEq += 10;
			}
			if(impianto.Dissabbiatura && !object.Equals(impianto.oDissabiatura,null))
			{
				impianto.oDissabiatura.recalc("@calc");
				addMessage("#### COMPARTO DISSABBIATURA", impianto.oDissabiatura);
				addMessage("Adduzione tubazione [mm]: "+ExtConvert.ToString(impianto.oDissabiatura.D)+" pendenza [m/m]: "+ExtConvert.ToString(impianto.oDissabiatura.Pendenza));
				addMessage("Volume di sedimentazione [mc]: "+ExtConvert.ToString(impianto.oDissabiatura.Vol));
				addMessage("LxBxH =>"+ExtConvert.ToString(impianto.oDissabiatura.Lung)+"x"+ExtConvert.ToString(impianto.oDissabiatura.Larg)+"x"+ExtConvert.ToString(impianto.oDissabiatura.Alt));
        				addMessage("Verifica tempo di detenzione: "+impianto.oDissabiatura.Verifica2);
        				addMessage("Verifica carico idrico superficiale: "+impianto.oDissabiatura.Verifica3);
        				addMessage("Verifica potenza specifica in vasca: "+impianto.oDissabiatura.Verifica4);
                Etot += 0.0;
                // Grit removal adds W_vasca/1000 + 4 to power; for example, W_vasca 2000 gives 6.
                Ctot += impianto.oDissabiatura.W_vasca/1000+4;
                StotEq += impianto.oDissabiatura.Sup;
			}
			// The lifting station is not recalculated here. Its Etot and plan area are added, and
			// its DHs is overwritten with the plant's calcPdcFromSollev result.
			if(impianto.Sollevamento && !object.Equals(impianto.oSollevamento,null))
			{
				addMessage("#### STAZIONE DI SOLLEVAMENTO", impianto.oSollevamento);
				Etot += impianto.oSollevamento.Etot;
				StotEq += impianto.oSollevamento.Lung*impianto.oSollevamento.Larg;
				impianto.oSollevamento.setVar("DHs", impianto.calcPdcFromSollev());
			}
			if(impianto.SedimentazionePrimaria && !object.Equals(impianto.oSedimentazione1,null))
			{
				impianto.oSedimentazione1.recalc("@calc");
				addMessage("#### SEDIMENTAZIONE PRIMARIA", impianto.oSedimentazione1);
				addMessage("Volume di sedimentazione [mc]: "+ExtConvert.ToString(impianto.oSedimentazione1.Vol));
				addMessage("Numero di vasche: "+ExtConvert.ToString(impianto.oSedimentazione1.nVasche)+": LxBxH =>"+ExtConvert.ToString(impianto.oSedimentazione1.Lung)+"x"+ExtConvert.ToString(impianto.oSedimentazione1.Larg)+"x"+ExtConvert.ToString(impianto.oSedimentazione1.Alt));
                				addMessage("Verifica carico idraulico superficiale: "+impianto.oSedimentazione1.Verifica1);
                				addMessage("Verifica velocità ascenzionale: "+impianto.oSedimentazione1.Verifica2);
                				addMessage("Verifica tempo di detenzione minimo: "+impianto.oSedimentazione1.Verifica3);
                				addMessage("Verifica velocità orizzontale: "+impianto.oSedimentazione1.Verifica4);
                				addMessage("Verifica massima portata dello stramazzo: "+impianto.oSedimentazione1.Verifica5);
				Ctot += 0.0;
				Etot += 0.0;
     				StotEq += impianto.oSedimentazione1.Sup;
				// Copies the primary sludge flow Qfs onto the plant; the sludge-pipe flow further
				// down reads it from there.
				impianto.setVar("Qfs", impianto.oSedimentazione1.Qfs);
			}
			if(impianto.Ossidazione && !object.Equals(impianto.oOssidazione,null))
			{
				impianto.oOssidazione.recalc("@calc");
				addMessage("#### OSSIDAZIONE", impianto.oOssidazione);
				addMessage("Tipologia di aerazione: "+impianto.oOssidazione.TipoAerazione);
				addMessage("Concentrazione BOD5: "+impianto.oOssidazione.CcBOD5.ToString());
				addMessage("Carico inquinante BOD5: "+impianto.oOssidazione.QBOD5.ToString());
				addMessage("Volume vasca [mc]: "+ExtConvert.ToString(impianto.oOssidazione.Volume));
				addMessage("Numero di vasche: "+ExtConvert.ToString(impianto.oOssidazione.nVasche)+": LxBxH =>"+ExtConvert.ToString(impianto.oOssidazione.Lunghezza )+"x"+ExtConvert.ToString(impianto.oOssidazione.Larghezza)+"x"+ExtConvert.ToString(impianto.oOssidazione.Altezza));
				addMessage("Numero di turbine: "+impianto.oOssidazione.NumTurbine.ToString());
                				addMessage("Verifica del volume della vasca: "+impianto.oOssidazione.Verifica1);
                				addMessage("Verifica del fattore di carico volumetrico: "+impianto.oOssidazione.Verifica2);
				Ctot += impianto.oOssidazione.Pmax;
				Etot += impianto.oOssidazione.Etot;
				// Area is tanks × length × width; for example, 2 tanks of 20 × 10 give 400.
				StotEq += impianto.oOssidazione.nVasche*impianto.oOssidazione.Lunghezza *impianto.oOssidazione.Larghezza;
			}
			if(impianto.SedimentazioneSecondaria && !object.Equals(impianto.oSedimentazione2,null))
			{
				impianto.oSedimentazione2.recalc("@calc");
				addMessage("#### SEDIMENTAZIONE SECONDARIA", impianto.oSedimentazione2);
				addMessage("Volume di sedimentazione [mc]: "+ExtConvert.ToString(impianto.oSedimentazione2.Vol));
				addMessage("Numero di vasche: 1: LxBxH =>"+ExtConvert.ToString(impianto.oSedimentazione2.Lung)+"x"+ExtConvert.ToString(impianto.oSedimentazione2.Larg)+"x"+ExtConvert.ToString(impianto.oSedimentazione2.Alt));
        				addMessage("Verifica carico idraulico superficiale: "+impianto.oSedimentazione2.Verifica1);
        				addMessage("Verifica velocità ascenzionale: "+impianto.oSedimentazione2.Verifica2);
        				addMessage("Verifica tempo di detenzione minimo: "+impianto.oSedimentazione2.Verifica3);
        				addMessage("Verifica massima portata dello stramazzo: "+impianto.oSedimentazione2.Verifica4);
				Ctot += 0.0;
				Etot += 0;
				StotEq += impianto.oSedimentazione2.Sup;
				// Copies the secondary sludge flow Qfs2 onto the plant for the sludge-pipe flow
				// below.
				impianto.setVar("Qfs2", impianto.oSedimentazione2.Qfs2);
			}
			if(impianto.Clorazione && !object.Equals(impianto.oClorazione,null))
			{
				impianto.oClorazione.recalc("@calc");
				addMessage("#### CLORAZIONE", impianto.oClorazione);
				addMessage("Dosaggio ipoclorito [mg/l]: "+ExtConvert.ToString(impianto.oClorazione.dosaggio));
				addMessage("Concentrazione della soluzione ipoclorito [%]: "+ExtConvert.ToString(impianto.oClorazione.concentrazione)+" diluita al "+ExtConvert.ToString(impianto.oClorazione.diluizione));
				addMessage("Periodo di stoccaggio ipoclorito [gg]: "+ExtConvert.ToString(impianto.oClorazione.Tstoc));
				addMessage("Volume di stoccaggio ipoclorito [mc]: "+ExtConvert.ToString(impianto.oClorazione.VStoc));
				addMessage("Potenza installata per il gruppo di miscelazione [kW]: "+ExtConvert.ToString(impianto.oClorazione.Pinst));
				addMessage("Volume minimo vasca di stoccaggio [mc]: "+ExtConvert.ToString(impianto.oClorazione.Vcont_min));
        				addMessage("Verifica superficie vaschetta di miscelazione: "+impianto.oClorazione.Verifica1);
        				addMessage("Verifica superficie vasca di contatto: "+impianto.oClorazione.Verifica2);
        				addMessage("Verifica velocità del flusso nella vasca di contatto: "+impianto.oClorazione.Verifica3);
				Ctot += impianto.oClorazione.Pinst;
				// Energy is Pass × 24 × 365 hours; for example, Pass 1.5 gives 13140.
				Etot += impianto.oClorazione.Pass*24*365;
				// Contact area is channels × channel length × channel width.
				StotEq += impianto.oClorazione.NumCanali*impianto.oClorazione.Lcanale*impianto.oClorazione.Bcanale;
			}
			// Pipe flows. Each pipe is found by the link names of its Origine and Recapito objects
			// and skipped if none exists. The flow is Qdep × 1000/3600; for example, Qdep 36 gives
			// 10.
			if(impianto.SedimentazionePrimaria)
			{
				if(impianto.Sollevamento && !object.Equals(impianto.oPozzSed1,null) && impianto.SedimentazionePrimaria)
				{
					// The lifting station feeds primary sedimentation through its manhole
					// oPozzSed1, as two pipes: station to manhole, then manhole to tank.
					zenlelixCondotta c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oSollevamento.getLinkName(),"Recapito",impianto.oPozzSed1.getLinkName());
					if(!object.Equals(c,null))c.setLocalQ(impianto.Qdep*1000/3600,0.5);
					c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oPozzSed1.getLinkName(),"Recapito",impianto.oSedimentazione1.getLinkName());
					if(!object.Equals(c,null))c.setLocalQ(impianto.Qdep*1000/3600,1);
				}
				// Primary sedimentation feeds oxidation through the oPozzOssid manhole.
				if(impianto.SedimentazionePrimaria && !object.Equals(impianto.oPozzOssid,null) && impianto.Ossidazione)
				{
					zenlelixCondotta c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oSedimentazione1.getLinkName(),"Recapito",impianto.oPozzOssid.getLinkName());
					if(!object.Equals(c,null))c.setLocalQ(impianto.Qdep*1000/3600,0.5);
					c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oPozzOssid.getLinkName(),"Recapito",impianto.oOssidazione .getLinkName());
					if(!object.Equals(c,null))c.setLocalQ(impianto.Qdep*1000/3600,1);
				}
			}
			else
			{
				// Without primary sedimentation, the lifting station feeds oxidation directly
				// through oPozzOssid.
				if(impianto.Sollevamento && !object.Equals(impianto.oPozzOssid,null) && impianto.Ossidazione)
				{
					zenlelixCondotta c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oSollevamento.getLinkName(),"Recapito",impianto.oPozzOssid.getLinkName());
					if(!object.Equals(c,null))c.setLocalQ(impianto.Qdep*1000/3600,0.5);
					c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oPozzOssid.getLinkName(),"Recapito",impianto.oOssidazione.getLinkName());
					if(!object.Equals(c,null))c.setLocalQ(impianto.Qdep*1000/3600,1);
				}
			}
			if(impianto.Ossidazione && impianto.SedimentazioneSecondaria)
			{
				zenlelixCondotta c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oOssidazione.getLinkName(),"Recapito",impianto.oSedimentazione2.getLinkName());
				if(!object.Equals(c,null))c.setLocalQ(impianto.Qdep*1000/3600,1.5);
			}
			// Secondary sedimentation feeds chlorination through oPozzSed2.
			if(impianto.SedimentazioneSecondaria && !object.Equals(impianto.oPozzSed2,null) && impianto.Clorazione)
			{
				zenlelixCondotta c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oSedimentazione2.getLinkName(),"Recapito",impianto.oPozzSed2.getLinkName());
				if(!object.Equals(c,null))c.setLocalQ(impianto.Qdep*1000/3600,0.5);
				c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oPozzSed2.getLinkName(),"Recapito",impianto.oClorazione.getLinkName());
				if(!object.Equals(c,null))c.setLocalQ(impianto.Qdep*1000/3600,1);
			}
			if(impianto.Clorazione && !object.Equals(impianto.oUscita,null))
			{
				zenlelixCondotta c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oClorazione.getLinkName(),"Recapito",impianto.oUscita.getLinkName());
				if(!object.Equals(c,null))c.setLocalQ(impianto.Qdep*1000/3600,1);
			}
			// Recirculated flow is Qn × r of secondary sedimentation × 1000/3600. It goes back to
			// the primary manhole when both sedimentations exist, otherwise to the oxidation
			// manhole.
			if(impianto.SedimentazionePrimaria && impianto.SedimentazioneSecondaria)
			{
				zenlelixCondotta c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oPozzSed2.getLinkName(),"Recapito",impianto.oPozzSed1.getLinkName());
				if(!object.Equals(c,null))c.setLocalQ(impianto.Qn*impianto.oSedimentazione2.r*1000/3600,1.5);
			}
			else if(impianto.SedimentazioneSecondaria && impianto.Ossidazione && !object.Equals(impianto.oPozzOssid,null))
			{
				zenlelixCondotta c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oPozzSed2.getLinkName(),"Recapito",impianto.oPozzOssid.getLinkName());
				if(!object.Equals(c,null))c.setLocalQ(impianto.Qn*impianto.oSedimentazione2.r*1000/3600,1.5);
			}
			// Primary sedimentation with anaerobic digestion takes precedence. The
			// secondary-to-aerobic pipe is set only when that pair is not both enabled.
			if(impianto.SedimentazionePrimaria && impianto.DigestioneAnaerobica)
			{
				zenlelixCondotta c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oSedimentazione1.getLinkName(),"Recapito",impianto.oDigestioneAnaerobica.getLinkName());
				if(!object.Equals(c,null))
				{
					double ore = 4;
					// The daily sludge is spread over 24 hours and divided by 4. For example, Qfs
					// 480 and Qfs2 480 give 960/24 = 40, then 10, then about 2.78 after ×
					// 1000/3600.
					double Qaffinamento = ((impianto.Qfs+impianto.Qfs2)/24)/ore;
					c.setLocalQ(Qaffinamento*1000/3600,1.5);
				}
			}
			else if(impianto.SedimentazioneSecondaria && impianto.DigestioneAerobica)
			{
				zenlelixCondotta c = (zenlelixCondotta)getObject(objectType.otw_Condotta,"Origine",impianto.oSedimentazione2.getLinkName(),"Recapito",impianto.oDigestioneAerobica.getLinkName());
				if(!object.Equals(c,null))
				{
					double ore = 4;
					double Qaffinamento = ((impianto.Qfs+impianto.Qfs2)/24)/ore;
					c.setLocalQ(Qaffinamento*1000/3600,1.5);
				}
			}

			addMessage("#### L I N E A   F A N G H I");
			// The only sludge-line stage reported and added to the totals is anaerobic digestion.
			if(impianto.DigestioneAnaerobica && !object.Equals(impianto.oDigestioneAnaerobica,null))
			{
				impianto.oDigestioneAnaerobica.recalc("@calc");
				addMessage("#### DIGESTIONE ANAEROBICA", impianto.oDigestioneAnaerobica);
				addMessage("Fango di supero [kg SST/giorno]: "+impianto.oDigestioneAnaerobica.Qfs.ToString());
				addMessage("Concentrazione del fango [%]: "+impianto.oDigestioneAnaerobica.Cfs.ToString());
				addMessage("Volume del fango giornaliero [mc/giorno]: "+impianto.oDigestioneAnaerobica.Vfs.ToString());
				addMessage("Dimensioni digestore primario [Diametro|Altezza|Volume]: "+impianto.oDigestioneAnaerobica.Dprim.ToString()+" "+ExtConvert.ToString(impianto.oDigestioneAnaerobica.HPrim)+" "+impianto.oDigestioneAnaerobica.VminR.ToString());
				addMessage("Dimensioni digestore secondario [Diametro|Altezza|Volume]: "+impianto.oDigestioneAnaerobica.Dsec.ToString()+" "+ExtConvert.ToString(impianto.oDigestioneAnaerobica.HSec)+" "+impianto.oDigestioneAnaerobica.VminRSec.ToString());
				Ctot += impianto.oDigestioneAnaerobica.Pinst;
				Etot += impianto.oDigestioneAnaerobica.Etot;
				StotEq += impianto.oDigestioneAnaerobica.SupPrim+impianto.oDigestioneAnaerobica.SupSec;
			}
			addMessage("#### R I E P I L O G O");
			// Per-inhabitant energy; for example, 50000 / 1000 gives 50. With ab equal to 0 the
			// double division yields infinity or NaN, not an exception.
			double Etot_eq=Etot/impianto.ab;
			// Totals are stored on the plant as variables. DHtot is recomputed from
			// calcPdcFromSollev, the same call used for the lifting station's DHs.
			impianto.setVar("Etot", Etot);
			impianto.setVar("Ptot", Ctot);
			impianto.setVar("Etotspec", Etot_eq);
			impianto.setVar("Stot", StotEq);
			impianto.setVar("DHtot", impianto.calcPdcFromSollev());
			addMessage("Perdita di carico totale linea acque [m]: "+ExtConvert.ToString(DP));
			addMessage("Superficie totale [mq]: "+ExtConvert.ToString(StotEq));
			addMessage("Potenza installata [kW]: "+ExtConvert.ToString(Ctot));
			addMessage("Consumo annuale [kWh/anno]: "+ExtConvert.ToString(Etot));
			addMessage("Consumo annuale specifico [kWh/anno x ab]: "+ExtConvert.ToString(Etot_eq));

			zenlelixDepLimiti Limiti = impianto.getLimiti();
			addMessage("#### C O N C E N T R A Z I O N E   I N Q U I N A N T I   I N  U S C I T A");
			// Each pollutant leaves at inlet × (1 − (fr + η × (1 − fr))). The fixed fraction fr is
			// removed first, and η, taken from the limits for the oxidation stage's Fc, acts on
			// the rest.
			double frBOD5 = 0.30;
			double frCOD=0.30;
			double frTN = 0.6;
			double frTSS=0.85;
			double etaFA = Limiti.getEtaFanghiAttivi(impianto.oOssidazione.Fc);

			// For example, CcBOD5 200 with η 0.9 gives removal 0.3 + 0.9 × 0.7 = 0.93, so 14.
			impianto.setVar("CcBOD5_u",impianto.CcBOD5*(1-(frBOD5+etaFA*(1-frBOD5))));
			impianto.setVar("CcCOD_u",impianto.CcCOD*(1-(frCOD+etaFA*(1-frCOD))));
			// Nitrogen and phosphorus pass through unchanged (× 1), so their checks compare inlet
			// values with the limits.
			impianto.setVar("Cctkn_u",impianto.Cctkn*1);
			impianto.setVar("Ccph_u",impianto.Ccph*1);
			// Suspended solids use only fixed fractions and no η: removal is 0.6 + 0.85 × 0.4 =
			// 0.94, so 300 becomes 18.
			impianto.setVar("Ccsst_u",impianto.Ccsst*(1-(frTN+frTSS*(1-frTN))));
			addMessage("Concentrazione BOD5 => "+impianto.getVarS("CcBOD5_u"));
			addMessage("Concentrazione COD => "+impianto.getVarS("CcCOD_u"));
			addMessage("Concentrazione Azoto => "+impianto.getVarS("Cctkn_u"));
			addMessage("Concentrazione Fosforo => "+impianto.getVarS("Ccph_u"));
			addMessage("Concentrazione Solidi sospesi totali => "+impianto.getVarS("Ccsst_u"));
			addMessage("#### V E R I F I C H E");
			// Each check stores pass or fail text in Verifica1 to Verifica5 on the plant,
			// comparing the outlet value with the limit using <=.
			impianto.checkVerifica("Verifica1",(impianto.CcBOD5_u <= Limiti.ccBOD5),"Verificato BOD5("+ExtConvert.ToString(impianto.CcBOD5_u)+")<="+ExtConvert.ToString(Limiti.ccBOD5),"Non verificato BOD5("+ExtConvert.ToString(impianto.CcBOD5_u)+")>"+ExtConvert.ToString(Limiti.ccBOD5));
			impianto.checkVerifica("Verifica2",(impianto.CcCOD_u <= Limiti.ccCOD),"Verificato COD("+ExtConvert.ToString(impianto.CcCOD_u)+")<="+ExtConvert.ToString(Limiti.ccCOD),"Non verificato COD("+ExtConvert.ToString(impianto.CcCOD_u)+")>"+ExtConvert.ToString(Limiti.ccCOD));
			impianto.checkVerifica("Verifica3",(impianto.Cctkn_u <= Limiti.ccNa),"Verificato Azoto("+ExtConvert.ToString(impianto.Cctkn_u)+")<="+ExtConvert.ToString(Limiti.ccNa),"Non verificato Azoto("+ExtConvert.ToString(impianto.Cctkn_u)+")>"+ExtConvert.ToString(Limiti.ccNa));
			impianto.checkVerifica("Verifica4",(impianto.Ccph_u <= Limiti.ccP),"Verificato Fosforo("+ExtConvert.ToString(impianto.Ccph_u)+")<="+ExtConvert.ToString(Limiti.ccP),"Non verificato Fosforo("+ExtConvert.ToString(impianto.Ccph_u)+")>"+ExtConvert.ToString(Limiti.ccP));
			impianto.checkVerifica("Verifica5",(impianto.Ccsst_u <= Limiti.ccSST),"Verificato SST("+ExtConvert.ToString(impianto.Ccsst_u)+")<="+ExtConvert.ToString(Limiti.ccSST),"Non verificato SST("+ExtConvert.ToString(impianto.Ccsst_u)+")>"+ExtConvert.ToString(Limiti.ccSST));
			// Relies on the checks above being named Verifica1 through Verifica5.
			for(int i=1;i<=5;i++)addMessage(impianto.getVarS("Verifica"+i));

			executeProcess=100;
			executeProcessLabel="Calcolo terminato";
			getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
			getCountMessages(zenlelixObjectMsgLink.Tipo.error);
			// Set true only when the whole method completes.
			bCalculate=true;
			return messages;
		}

	}
}
