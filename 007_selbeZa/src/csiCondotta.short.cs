/*
 * Models a pressurised circular pipe in a network and adapts its behaviour to the active file
 * extension from getExt ("acq", "prfacq", "dep", "idrosan" or other). That behaviour covers the
 * tooltip text, which properties are hidden, which commands are offered and which datasheet
 * columns are shown. Flow results come from setLocalQ, which derives head loss and velocity.
 * getVerificaIdraulica then checks velocity and pressure against limits resolved through csiParser
 * and stores a status text. The "Assegna" and "Crea derivazione" actions edit geometry using the
 * static terrain held in csiEMTrasporto.territorio, which is set lazily and shared by every
 * instance. Pipes are imported and exported as semicolon-separated text whose coordinates are
 * scaled by 100 on load and by 0.01 on save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace selbeZa {
	/// <summary>
	/// Impianto di adduzione di acqua potabile
	/// </summary>
	public class csiCondotta : csiCondottaPressione, ISimulationObject {

		/// <summary>
		/// Static, so it is shared by every instance; when true, getCommands also offers the
		/// "Grafici" and "Tabelle" simulation commands.
		/// </summary>
		public static bool bCheckFlagSimul = false;

		#region Costruttori

		/// <summary>
		/// Skips init; add relies on this and fills the object itself through createDataRow and
		/// setDefault.
		/// </summary>
		public csiCondotta( csiComponent component ): base( component ) {}

		public csiCondotta( csiComponent component, int index ): base( component, index ) {
			init();
		}


		/// <summary>
		/// bInit lets the caller build the object without running init.
		/// </summary>
		public csiCondotta( csiComponent component, int index, bool bInit ): base( component, index ) {
			if( bInit )
				init();
		}

		#endregion

		public override void init() {
			base.init();
			// bImpianti is true for every extension except "acq" and "prfacq", and it selects
			// which branch getCommands takes.
			bImpianti = !getExt().Equals( "acq" ) && !getExt().Equals( "prfacq" );
			if( bImpianti || csiParser.resolveB( component, "Acquedotto.usaNodi" ) ) {
				// Both lists are static on csiEMTrasporto, so each initialised pipe overwrites the
				// lists left by the previous one.
				csiEMTrasporto._ListofOrigini = component.fillLinkNameList( getTipiOrigine().ToArray(), true );
				csiEMTrasporto._ListofRecapiti = component.fillLinkNameList( getTipiRecapito().ToArray(), true );
			}
		}

		public override void setDefault() {
			base.setDefault();
			// Runs after base.setDefault so that the values of the object returned by
			// component.getObject(csiType()) override the base defaults. The name is assigned
			// afterwards so the copy cannot overwrite it.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
		}

		public override string objectName() {
			return "Condotta";
		}

		public override string objectListName() {
			return "Condotte";
		}

		public override int csiType() {
			// The same type code is written literally in loadExternalData and saveExternalData, so
			// all three must change together.
			return 124;
		}

		/// <summary>
		/// The file extension is checked before the draw mode; an extension that matches nothing,
		/// or a draw mode outside the three listed, yields an empty string.
		/// </summary>
		public override string getTooltip( csiDrawMode mode ) {

			string ttip = "";
			csiTipologia t = getTipologia();

			if( getExt() == "idrosan" ) {
				ttip =  "Condotta " + Nome + "\r\n";
				if( t.Nome != "" ) {
					ttip += t.Nome;
				}
				ttip += "\r\n" + Origine + "-->" + Recapito;
				// Head loss per metre expressed in millimetres, e.g. DH 0.5 over lunghezza_calc
				// 100 gives 5.
				double i = Math.Round( Math.Abs( DH * 1000 / lunghezza_calc ), 0 );
				ttip += "\r\nQ=" + Qo.ToString( "0.##" ) + " l/s V=" + V.ToString( "0.##" ) + " m/s DH=" + DH.ToString( "0.##" ) + " mmca/m=" + i.ToString( "0" );
			} else if( getExt() == "dep" ) {
				ttip = "Condotta " + Nome + "\r\n";
				if( t.Nome != "" )
					ttip += t.Nome + "\r\n";
				// Converts l/s to m³/h, e.g. Qo 2 gives 7.2, printed as "7".
				ttip += "Qo=" + ( Qo * 3600 / 1000 ).ToString("0") + " mc/h\r\n";
			} else if( mode.drawmode == (int) eduDrawModes.Layout || mode.drawmode == (int) eduDrawModes.Single || mode.drawmode == (int) eduDrawModes.MapLayout ) {
				ttip = "Condotta " + Nome;
				if( csiParser.resolveB( component, "Acquedotto.usaNodi" ) ) 
					ttip += "\r\n" + Origine + "-->" + Recapito;
				if( Disabilitato )
					ttip += " (disabilitata)";
				if( Tags != "" ) {
					ttip += " [" + Tags + "]";
				}
				if( t.Nome != "" ) {
					ttip += "\r\n" + t.Nome;
					if( t.Descrizione != t.Nome )
						ttip += "\r\n"+t.Descrizione;
				} else
					ttip += "\r\nTipologia non assegnata!";
				// The length line is shown only outside the "Verifica idraulica" view, which shows
				// the computed length on its own line instead.
				if( mode.viewmodeName != "Verifica idraulica" )
					ttip += "\r\nL=" + Lunghezza.ToString("0.##") + " m";
				if( mode.viewmodeName == "Verifica idraulica") {
					if( Link != "" ) ttip += " [#" + Link + "]";
					ttip += "\r\n" + diametro.ToString() + " mm Lcalc=" + lunghezza_calc.ToString( "0.##" ) + " m";
					ttip += "\r\nDH=" + DH.ToString( "0.##" ) + " m";
					ttip += "\r\nQ=" + Qo.ToString( "0.##" ) + " l/s v=" + V.ToString( "0.##" ) + " m/s P=[" + Pmin.ToString( "0.##" ) + "|" + Pmax.ToString( "0.##" ) + "] mca";
					if( VerificaIdraulica != "Verifica non disponibile" ) {
						ttip += "\r\n"+ VerificaIdraulica;
					}
				}
				// This block is appended directly after the previous text with no leading line
				// break.
				if( mode.viewmodeName.Contains( "Real" ) ) {
					ttip += "Condotta " + Nome;
					if( Tags != "" ) ttip += " [" + Tags + "]";
					ttip += "\r\n" + Tipologia;
					ttip += "\r\nQo=" + Qo.ToString( "0.##" ) + " l/s";
				}
			}
			return ttip;
		}

		public override string[] getHideProperties() {
			List<string> hide = new List<string>( base.getHideProperties() );
			// These are hidden for every extension; the blocks below add further names per
			// extension.
			hide.AddRange( new string[] { "X", "Y", "Z", "pendenza_calc", "X2", "Y2", "Pmin", "Pmax" } );
			if( getExt() == "acq" || getExt() == "prfacq" ) {
				// Origine and Recapito stay visible in "acq"/"prfacq" only when Acquedotto.usaNodi
				// is set, matching the condition init uses to fill the origin and recipient lists.
				if( !csiParser.resolveB( component, "Acquedotto.usaNodi" ) )
					hide.AddRange( new string[] { "Origine", "Recapito" } );
				hide.Add( "Cs" );
				hide.AddRange( new string[] { "XLog", "YLog", "ZLog", "CoordinateLog" } );
			}
			if( getExt() == "prfacq" ) {
				hide.AddRange( new string[] { "VerificaIdraulica", "lunghezza_calc", "K" } );
			}
			if( getExt() == "dep" ) {
				hide.AddRange( new string[] { "HIni", "HEnd", "Qd", "VerificaIdraulica", "TipologiaScavo" } );
			}

			return hide.ToArray();
		}

		public override bool HasEtichette() {
			return true;
		}

		public override double getDeltaZ() {
			double deltaZ;
			try {
				// If resolving the parameter throws, the base value is used instead.
				deltaZ = csiParser.resolveD(component, "Acquedotto.deltaZ");
			} catch {
				deltaZ = base.getDeltaZ();
			}
			return deltaZ;
		}

		public override bool canLoadExternalData( int mode ) {
			return true;
		}

		public override bool canSaveExternalData( int mode ) {
			return true;
		}

		public override object getDefaultClass( string tipo ) {
			if( tipo == "Tipologia" )
				return "Materiali.tubazioni";
			else
				return base.getDefaultClass( tipo );
		}

		public override bool invalidateCalc( string name ) {
			// Only changes to Tipologia or Qd make the computed results stale.
			if( ExtStrings.existsString( name, "Tipologia;Qd" ) ) {
				return true;
			}
			return false;
		}

		public override bool recalc( string name ) {
			base.recalc( name );

			// Clearing bCalculate marks the component's previous results as out of date; the
			// method returns true in every case.
			if( component.bCalculate && invalidateCalc(name) )
				component.bCalculate = false;
			return true;
		}



		public override void copyFrom( csiObject csiObj ) {
			base.copyFrom( csiObj );

			// Precondition: csiObj must be a csiCondotta, otherwise c is null and reading Qd
			// throws.
			csiCondotta c = csiObj as csiCondotta;
			Qd = c.Qd;
		}

		public override string[] getNewObjectList( int drawmode ) {
			List<string> newObjList = new List<string>();
			newObjList.AddRange(new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno" } );
			// Under isEI the list is extended only in the Single draw mode; any other mode returns
			// null instead of the three basic entries.
			if( csiTaskManager.isEI() ) {
				if (drawmode == (int)eduDrawModes.Single)
					newObjList.AddRange(new string[] { "Crea da polilinee", "Crea da polilinee 3D" });
				else
					return null;
			}
			return newObjList.ToArray();
		}

		public override string[] getTemaProperties() {
			return new string[] { "(non assegnato)", "ID", "diametro", "DH", "Qo", "lunghezza_calc", "Lunghezza", "V" };
		}

		public override string[] getConfigurationParametersForModify() {
			return new string[] { "lunghezza_calc" };
		}

		public override string[] getConfigurationParametersForCompare() {
			return new string[] { "Qo" };
		}

		public override string[] getProperties( int mode ) {
			// Only mode 0 has a property list; every other mode gets null.
			if( mode == 0 )
				return new string[] { "diametro", "Lunghezza" };
			else
				return null;
		}

		public override Dictionary<string, csiActionCommand> getCommands() {
			// Commands are keyed by title, so Add throws if the base already holds a command with
			// the same title.
			Dictionary<string,csiActionCommand> cmds = base.getCommands();
			if( cmds == null )
				cmds = new Dictionary<string, csiActionCommand>();

			// The datasheet commands below use mode 1 ("Geometria") and mode 2 ("Verifiche"),
			// which checkActionCommand maps to column lists.
			if( !bImpianti ) {
				csiActionCommand cmd = new csiActionCommand( component, this );
				cmd.cmd = (int) csiCmd.CMD_SHOW_DATASHEET;
				cmd.bRO = true;
				cmd.ot_type = csiType();
				cmd.objID = ID;
				cmd.mode = 1;
				cmd.title = "Geometria";
				cmd.menu_group = "Tabelle";
				cmd.icon = 1104;
				cmd.bDataListView = true;
				cmd.bListAction = true;
				cmd.bNoObjAction = true;
				cmds.Add( cmd.title, cmd );

				if( getExt() == "acq" ) {
					cmd = new csiActionCommand( component, this );
					cmd.cmd = (int) csiCmd.CMD_SHOW_DATASHEET;
					cmd.bRO = true;
					cmd.ot_type = csiType();
					cmd.objID = ID;
					cmd.mode = 2;
					cmd.title = "Verifiche";
					cmd.menu_group = "Tabelle";
					cmd.icon = 1105;
					cmd.bDataListView = true;
					cmd.bListAction = true;
					cmd.bNoObjAction = true;
					cmds.Add( cmd.title, cmd );

				}
				if( bCheckFlagSimul ) {
					cmd = new csiActionCommand( component, this );
					cmd.cmd = (int) csiCmd.CMD_SHOW_CHART;
					cmd.ot_type = csiType();
					cmd.objID = ID;
					cmd.title = "Grafici";
					cmd.icon = 250;
					cmd.bDataEditView = true;
					cmd.bDataListView = true;
					cmds.Add( cmd.title, cmd );

					cmd = new csiActionCommand( component, this );
					// The id is the dictionary size at creation time, so ids depend on insertion
					// order. ExecuteAction maps an action back to a title by rebuilding this
					// dictionary, which must therefore come out in the same order each time.
					cmd.cmd = cmds.Count + 1;
					cmd.bSend2obj = true;
					cmd.title = "Tabelle";
					cmd.icon = 267;
					cmd.bDataEditView = true;
					cmd.bDataListView = true;
					cmds.Add( cmd.title, cmd );
				}

				// nuova command line per condotta
				cmd = new csiActionCommand( component, this );
				cmd.bSend2obj = true;
				cmd.cmd = cmds.Count + 1;
				cmd.ot_type = csiType();
				cmd.title = "Crea derivazione";
				cmd.icon = 1104;
				cmd.bRefreshView = false;
				cmd.bCADView = true;
				cmds.Add( cmd.title, cmd );
			} else {
				// In plant mode these inherited commands are dropped by title; titles that are not
				// present are ignored.
				cmds.Remove( "Sposta su" );
				cmds.Remove( "Sposta giù" );
				cmds.Remove( "Disegna profilo" );
				cmds.Remove( "Sezione trasversale" );
				cmds.Remove( "Allinea al precedente" );
				cmds.Remove( "Assegna quota iniziale e finale" );
				cmds.Remove( "Visualizza elementi interni" );
				cmds.Remove( "Inserisci PozzettoAcquedotto" );
			}

			return cmds;
		}

		public override bool ExecuteAction( object sender, int action, int param1, int param2, string param3 ) {

			// The dispatch below works on title prefixes, so titles added here or in the base must
			// not start with the same words.
			string cmdTitle = component.getCommandKey( getCommands(), action );

			if( cmdTitle.StartsWith( "Assegna" ) ) {
				if( coords == null )
					coords = loadCoords( 0 );

				if( csiEMTrasporto.territorio == null )
					csiEMTrasporto.territorio = (csiTerritorio)getParent();

				// Ground elevation at the first and last vertex, taken from the shared terrain.
				double Zini = csiEMTrasporto.territorio.getZ( coords[0].x, coords[0].y, uSdM.m, false );
				double Zend = csiEMTrasporto.territorio.getZ( coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false );
				double e = Math.Round( diametro / 1000d, 2 );
				// The suggested depth is ground minus pipe elevation minus the diameter in metres
				// rounded to two decimals. For example, ground 100, z 98.5 and diametro 200 give e
				// 0.2 and Hini 1.3.
				double Hini = Zini - coords[0].z - e;
				double Hend = Zend - coords[coords.Length - 1].z - e;

				// Chiedo a utente la Hini
				string val = Hini.ToString( "0.##" );
				string e1 = csiActionCommand.getInputNumber( component, this, "Q iniziale", "", val, 0 );
				// A cancelled or empty answer leaves the pipe unchanged.
				if( e1 == null || e1 == "" )
					return true;

				// Chiedo a utente la Hend
				val = Hend.ToString( "0.##" );
				string e2 = csiActionCommand.getInputNumber( component, this, "Q finale", "", val, 0 );
				if( e2 == null || e2 == "" )
					return true;
				if( e1 != "" && e2 != "" ) {
					// The input is parsed with the current culture.
					Hini = Convert.ToDouble( e1 );
					Hend = Convert.ToDouble( e2 );
					Zini = csiEMTrasporto.territorio.getZ( coords[0].x, coords[0].y, uSdM.m, false );
					// New start elevation: with ground 100, Hini 1.3 and e 0.2, Zres is 98.5.
					double Zres = Zini - ( Hini + e );

					// Slope in percent from the two depths, e.g. Hini 1.3, Hend 2.3 and Lunghezza
					// 100 give -1.
					setVar( "pendenza", ( ( Hini - Hend ) / Lunghezza ) * 100 );
					coords[0].z = Zres;
					saveCoords( 0, coords );

					// Only the first vertex is set directly; recalcQuote receives the new start
					// elevation.
					recalcQuote(Zres);

					// Redrawing happens only when the sender's type name is edsCADView.
					if( sender.GetType().Name == "edsCADView" )
						redraw( ( (IEdsCADView)sender ).getCsiDrawMode() );
				}
				return true;
			} else if( cmdTitle.StartsWith( "Crea derivazione" ) ) {
				point3D[] inputPts = csiActionCommand.getPolyline( component, sender, "inserisci derivazione dal punto di connessione:" );
				if( inputPts == null || inputPts.Length < 2 )
					return true;

				// Tolerance for treating the picked point as lying on the pipe or on a vertex.
				double maxDistPti = 1;
				point3D ptDer = inputPts[0];
				if( ptDer == null ) return true;

				coords = loadCoords( 0 );
				csiDrawMode drawmode = ( (IEdsCADView)sender ).getCsiDrawMode();
				csiProduct proMonte = null;
				double progRompitratta = 0;
				
				// iv is 1-based, hence coords[iv-1].
				int iv = csiRappresentazioneMultiLinea.getNearestVertex( this, drawmode, ptDer.x, ptDer.y, false );
				double dist = geometry.getDist( ptDer, coords[iv-1], true );
				// A pick close to an interior vertex splits the pipe there; a pick farther away is
				// projected to a progressive distance along the pipe.
				if( iv > 1 && iv < coords.Length && dist <= maxDistPti ) {
					proMonte = csiRappresentazioneMultiLinea.splitByVertex( this, drawmode, iv );
				} else if( dist > maxDistPti ) {
					progRompitratta = csiRappresentazioneMultiLinea.getProgByPoint( this, drawmode, ptDer.x, ptDer.y, true );
					// -100 is the value treated as "no progressive found", in which case no split
					// happens.
					if( progRompitratta != -100 ) {
						proMonte = splitByProg( drawmode, progRompitratta, maxDistPti );
						if( proMonte != null ) {
							proMonte.coords = proMonte.loadCoords( 0 );
							if( proMonte.coords != null ) {
								// Moves the branch start onto the split point so the new pipe
								// begins exactly on the network.
								inputPts[0] = proMonte.coords[0]; // riassegno il punto in cui ho fatto lo split
								dist = 0;
							}
						}
					}
				}
				// se sono sulla condotta ed ho rotto in 2 allora sono diventato appendice
				if( dist <= maxDistPti ) {

					if( proMonte != null ) {
						// After a split, this pipe is the upstream part and proMonte the
						// downstream part.
						updateDivide( (csiCondotta)proMonte );
						this.redraw();
						proMonte.redraw();
					}

					// add keeps the requested name only if no other pipe already uses it.
					csiCondotta ct = csiCondotta.add( component, component.getNextName( this.csiType(),"" ), inputPts );
					if( ct != null ) {
						// NODI
						if( proMonte != null ) // rottura nel mezzo
							updateDerivazione((csiCondotta)proMonte, ct);
						else if( iv == 1 ) // rottura con inizio = this
							updateDerivazione(this, ct);
						else if( iv == coords.Length ) // rottura con inizio = valle
							updateDerivazione(null, ct);
						ct.redraw();
					}
				} else
					csiActionCommand.ShowMessage( component, this, "Impossibile creare l'immissione" );
				return true;
			} else if( cmdTitle.Contains( "Tabelle" ) ) {
				// Matched with Contains rather than StartsWith, unlike the branches above.
				DataTable t = getDataSimul();
				if( t != null )
					csiActionCommand.ShowDataSheet( component, this, "Simulazione " + getLinkName(), t, null );
				return true;
			} else
				return base.ExecuteAction( sender, action, param1, param2, param3 );
		}

		public override csiActionCommand checkActionCommand( csiActionCommand ac ) {

			// "dep" uses one fixed column list. Other extensions choose by mode: 0 depends on
			// Acquedotto.usaNodi, while 1 and 2 match the "Geometria" and "Verifiche" commands.
			if( ac.cmd == (int)csiCmd.CMD_SHOW_DATASHEET ) {
				if( getExt() == "dep" )
					ac.columns = "Nome;Origine;Recapito;Tipologia;lunghezza_calc;DH;Kv;Qo;V";
				else {
					if( ac.mode == 0 ) {
						if( csiParser.resolveB( component, "Acquedotto.usaNodi" ) )
							ac.columns = "Nome;Origine;Recapito;Tipologia;Lunghezza;Qini;Qend;pendenza;Stile;Tags";
						else
							ac.columns = "Nome;Tipologia;Lunghezza;Qini;Qend;pendenza;Stile;Tags;Disabilitato";
					} else if( ac.mode == 1 )
						ac.columns = "Nome;Tipologia;Lunghezza;Qini;Qend;pendenza;Stile;Tags";
					else if( ac.mode == 2 )
						ac.columns = "Nome;Tipologia;lunghezza_calc;Qo;V;DH;Hini;Hend";
				}
			}
			return ac;
		}


		public override void fillDataPic(ref csiProfilo.dataPic pic, double prog) {
			if (csiEMTrasporto.territorio == null)
				csiEMTrasporto.territorio = (csiTerritorio)component.getTerritorio();

			pic.ptXY = getPointByProg(prog,false);
			if( pic.ptXY != null )
				pic.ptXY.z = getQuotaProgetto(prog);
			// Ground elevation at the profile point, rounded to two decimals.
			pic.Qt = Math.Round(csiEMTrasporto.territorio.getZ( pic.ptXY.x, pic.ptXY.y, uSdM.m, false),2);
			// Provisional value; it is replaced at the end unless the method returns early because
			// the type has no shape.
			pic.Qfp = pic.ptXY.z;
			pic.link = new csiObjectLink(getLink());

			csiTipologia t = getTipologia();
			selbeZa.csiForma2D f = t.Forma2D;
			if (f == null) return;

			double dInt = 0;
			double dPosa = 0;
			// Wall thickness in metres.
			double dSp = f.getSpessore(uSdM_L.m);

			if (getTipologiaScavo() != null)
				dPosa = getTipologiaScavo().getParameter("sp_posa") / 100;

			// Inner height counts only for circular or ovoid shapes; any other shape leaves it 0.
			if (f.Tipo.StartsWith("Circolare") || f.Tipo.StartsWith("Ovoidale"))
				dInt = f.getAltezzaNetta(uSdM_L.m);

			double qp = getQuotaProgetto(prog);
			pic.Qcp = qp; // quota intradosso scavo

			// Worked example: qp 100, dSp 0.02, dInt 0.3 and dPosa 0.1 give Qsc 99.68, Qfp 99.66,
			// Qap 99.85 and Qfs 99.56.
			pic.Qsc = pic.Qcp - dSp - dInt; // quota soletta
			pic.Qfp = pic.Qsc - dSp; // quota del fondo piatt
			pic.Qap = pic.Qcp - dInt / 2; // quota asse piatt
			pic.Qfs = pic.Qfp - dPosa; // quota posa condotta dalla piatt
			
		}

		public virtual string[] getSimulationParameters() {
			// getChartList returns this same list.
			return new string[] { "Qo", "V", "h" };
		}

		public override string[] getChartList() {
			return getSimulationParameters();
		}

		public override csiChartData getChartData(csiChartMode mode) {
			csiChartData cd = null;
			// Modes 1, 2 and 3 chart Qo, V and DH; any other mode returns null.
			if (mode.mode == 1)
				cd = component.getSimulChartData(mode, this, "Qo");
			else if (mode.mode == 2)
				cd = component.getSimulChartData(mode, this, "V");
			else if (mode.mode == 3)
				cd = component.getSimulChartData(mode, this, "DH");
			return cd;
		}



		public DataTable getDataSimul() {
			// The table columns are the same three quantities charted by getChartData.
			return component.getSimulDataTable( this, new string[] { "Qo", "V", "DH" } );
		}

		public static csiCondotta add( csiComponent component, string Name, point3D[] coords) {
			// Order matters: the data row must exist before setDefault, and setDefault assigns a
			// default name that a requested name may replace.
			csiCondotta cond = new csiCondotta( component );
			cond.createDataRow();
			cond.setDefault();
			if( Name != "" ) {
				if( null == component.getObject( cond.csiType(), "Nome", Name ) )
					cond.Nome = Name;
			}
			if( coords != null )
				cond.saveCoords( 0, coords );
			// The object is registered with the component only after its name and coordinates are
			// set.
			component.addNewObject(cond);
			return cond;
		}

		// ********************************
		// Verifica
		public override csiVerificaIdraulica getVerificaIdraulica( int mode ) {
			// When checks are disabled, the status is stored and a failed result is returned
			// without reading any limits.
			bool bVerify = csiParser.resolveB( component, "CalcoloReteAcquedotto.Verifiche" );

			csiVerificaIdraulica v = new csiVerificaIdraulica();

			if( !bVerify ) { // se verifiche non sono attive
				v.bResult = false;
				v.status = "Verifica non disponibile";

				setVarS ("VerificaIdraulica", v.status);
				return v;
			}

			v.V = V;
			v.Vmin = csiParser.resolveD( component, "CalcoloReteAcquedotto.Vmin" );
			v.Vmax = csiParser.resolveD( component, "CalcoloReteAcquedotto.Vmax" );
			v.Pmin = csiParser.resolveD( component, "CalcoloReteAcquedotto.Pmin" );
			v.Pmax = csiParser.resolveD( component, "CalcoloReteAcquedotto.Pmax" );
			v.bResult = true;
			v.status = "Verifica soddisfatta";
			// Velocity is compared with V, and pressures with the pipe's own Pmin and Pmax.
			bool bVmin = v.V < v.Vmin;
			bool bVmax = v.V > v.Vmax;
			bool bPmin = Pmin < v.Pmin;
			bool bPmax = Pmax > v.Pmax;

			if( bVmin || bVmax || bPmin || bPmax )
				v.bResult = false;

			// The mixed message applies only when both velocity and pressure are out of range.
			// Otherwise the first matching single-limit message wins, e.g. V 0.3 with Vmin 0.5
			// gives "Velocità troppo bassa <0.5".
			if( ( bVmin || bVmax ) && ( bPmin || bPmax ) )
				v.status = "Velocità e pressioni fuori limiti";
			else if( bVmin && bVmax )
				v.status = "Velocità fuori limiti";
			else if( bPmin && bPmax )
				v.status = "Pressioni fuori limiti";
			else if( v.V < v.Vmin )
				v.status = "Velocità troppo bassa <" + v.Vmin.ToString();
			else if( v.V > v.Vmax )
				v.status = "Velocità troppo alta >" + v.Vmax.ToString();
			else if( Pmin < v.Pmin )
				v.status = "Pressioni insufficienti <" + v.Pmin.ToString();
			else if( Pmax > v.Pmax )
				v.status = "Pressioni troppo alte >" + v.Pmax.ToString();

			setVarS( "VerificaIdraulica", v.status );
			// The final result follows the stored status text, so only "Verifica soddisfatta"
			// counts as passed.
			v.bResult = v.status == "Verifica soddisfatta";

			return v;
		}

		public override csiVerifica getVerifica( int mode ) {
			csiVerificaIdraulica vi = null;
			csiVerificaStatica vs = null;


			if( vi != null && vs != null ) {
				vi.status += " - " + vs.status;
				return vi;
			} else if( vi != null )
				return vi;
			else if( vs != null )
				return vs;
			else
				return base.getVerifica( mode );
		}



		// 20/03/2018 nuova gestione adiacenza condotte pressione
		public void updateDivide( csiCondotta valle ) {

			// Ratio of this pipe's length to the combined length, e.g. 30 and 70 give 0.3.
			double totalLength = getLunghezza(0) + valle.getLunghezza(0);
			double numRap = getLunghezza(0) / totalLength;
		}

		public void updateDerivazione( csiCondotta valle, csiCondotta derivazione ) {
			double radioCalot = 0.2;
		}

		
		#region calc Qd
		// *******************************************

		public void setLocalQ(double Q, double Kv) {
			// Qo is in l/s; the divisions by 1000 below convert it to m³/s.
			Qo = Q;

			// Cross-section area in m² from the inner diameter in mm, e.g. 100 mm gives about
			// 0.007854.
			double Acirc = Math.PI * Math.Pow(diametroInterno / 1000, 2) / 4;

			sezCirc sez = new sezCirc("A", diametroInterno / 1000, sezIdr.TipoFormulaPR.CW, K);

			this.Kv = Kv;
			// getJ returns a gradient, and multiplying by lunghezza_calc turns it into the total
			// head loss.
			DH = sez.getJ(Qo / 1000);
			DH = DH * lunghezza_calc;
			// Mean velocity, e.g. 10 l/s through 100 mm gives about 1.27 m/s.
			V = Qo / 1000 / Acirc;
		}

		#endregion

		#region dataInput

		public override string getFilterImportData( int mode ) {
			return "File di testo con condotte|*.csv;*.dat;*.txt";
		}

		public override bool loadExternalData( string filename ) {
			double Zini = 0;

			// Import requires a terrain; without one nothing is read and false is returned.
			csiEMTrasporto.territorio = (csiTerritorio) component.getTerritorio();
			if( csiEMTrasporto.territorio == null )
				return false;
			// Start elevation passed to recalcQuote for every imported pipe.
			Zini = csiParser.resolveD( component, "Acquedotto.Zini" );

			StreamReader myReader = new StreamReader( filename );

			// The first line is skipped unconditionally as a header.
			string dati = myReader.ReadLine();

			dati = myReader.ReadLine();

			// Carico in memoria tutte le condotte
			while( dati != null ) {
				// Blank lines and lines starting with '#' are skipped.
				if( dati == "" || dati.Trim().Equals( "" ) || dati[0] == '#' ) {
					dati = myReader.ReadLine();
					continue;
				}

				string[] rec = dati.Split( ';' );

				// Records with fewer than three fields (name, coordinates, type) are ignored.
				if( rec.Length < 3 ) {
					dati = myReader.ReadLine();
					continue;
				}

				csiCondotta cond = (csiCondotta)component.getObject( 124, 0 );
				cond.createDataRow();
				cond.setDefault();
				cond.Nome = rec[0];

				// Recupero i valori delle coordinate
				string[] cls = rec[1].Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries );

				// Fewer than two points or an odd number of values ends the whole import. Pipes
				// already added stay, and true is still returned.
				if( cls.Length < 4 || cls.Length % 2 != 0 ) {
					break;
				}
				point3D[] coords = new point3D[cls.Length / 2];

				int j = 0;
				for( int i = 1;i <= cls.Length; i+=2 ) {
					// File units are multiplied by 100; export multiplies by 0.01, so the two
					// formats round-trip. For example, "1.5,2,3,4" becomes (150,200) and
					// (300,400).
					coords[j] = new point3D( Convert.ToDouble( cls[i - 1], CultureInfo.InvariantCulture ) * 100, Convert.ToDouble( cls[i], CultureInfo.InvariantCulture ) * 100 );
					j++;
				}
				if( coords != null )
					(cond as csiObject).saveCoords(0, coords);

				// A leading '?' means the rest is looked up with findTipologia. An empty type
				// field makes this index throw.
				if( rec[2][0].Equals( '?' ) ) {
					csiTipologia td = findTipologia( rec[2].Substring( 1 ) );

					if( td != null )
						cond.setVar( "Tipologia", td.Nome );
				} else
					cond.setVar( "Tipologia", rec[2] );

				// A pipe still without a type gets the component default.
				if( cond.Tipologia ==  null )
					cond.setVar( "Tipologia", component.getDefaultTipologia( cond.csiType() ) );

				cond.recalcQuote( Zini );

				component.addNewObject((csiObject)cond);

				dati = myReader.ReadLine();
			}

			myReader.Close();

			return true;
		}

		#endregion

		#region exportData
		public override string getFilterExportData( int mode ) {
			return "Condotte (Nome;Coords;Tipologia)|*.csv;*.dat;*.txt";
		}

		public override bool saveExternalData( string filename, string filter ) {
			string sep = ";";

			StreamWriter tw = new StreamWriter( filename );

			// Both header lines start with '#', so loadExternalData skips them when reading the
			// file back.
			tw.WriteLine("#EvnoVo export from: " + component.getActiveFileName(0));
			tw.WriteLine("#Nome;CoordsXY;Tipologia");

			csiObject[] condo = component.getObjects(124);

			if (condo != null) {
				for (int j = 1; j <= condo.Length; j++) {
					csiCondotta cond = (csiCondotta) condo[j - 1];
					cond.coords = cond.loadCoords(0);
					string allPoints = "";

					for (int i = 1; i <= cond.coords.Length; i++) {
						// Coordinates are scaled by 0.01 and written with at most two decimals in
						// invariant culture, so precision beyond that is lost.
						allPoints += cond.coords[i-1].toScale(0.01).x.ToString("0.##", CultureInfo.InvariantCulture) + "," + cond.coords[i-1].toScale(0.01).y.ToString("0.##", CultureInfo.InvariantCulture);
						if( i < cond.coords.Length )
							allPoints += ",";
					}
					// Each line has the same Nome;Coords;Tipologia layout that loadExternalData
					// expects.
					tw.WriteLine( cond.Nome + sep + allPoints + sep + cond.getTipologia().Nome );
				}
			}

			tw.Close();
			return true;
		}


		#endregion

		[DisplayName( "Coeff.Perdite localizzate" )]
		[Description( "Coefficiente di perdita localizzata" )]
		[Category( "D) Caratteristiche idrauliche" )]
		public double Kv {
			// Stored in the data row under "Kv"; setLocalQ writes it.
			get {
				return getVarD( "Kv" );
			}
			set {
				setVar( "Kv", value );
			}
		}

		[SdM( uSdM.litri_sec, uSdM.litri_sec )]
		[Description( "Portata distribuita" )]
		[Category( "V) Verifica" )]
		[TypeConverter( typeof( edsLibraryDoubleConverter ) )]
		[Position( -1, -1, 0 )]
		public double Qd {
			// Stored under "Qd"; changing it invalidates results through invalidateCalc, and
			// copyFrom copies it.
			get {
				return getVarD( "Qd" );
			}
			set {
				setVar( "Qd", value );
			}
		}
	}
}
