/*
 * Models a collector pipe whose hydraulic inputs and results are named variables in the object's
 * data row, read and written through getVarD/setVarD behind the grid properties. createSez builds
 * a sezIdr section from the typology's 2D shape and the resistance formula, and veridr fills
 * depth, velocity, critical values and capacity from it; getVerificaIdraulica, the tooltips and
 * the tables only read those stored results, so veridr must run first. Elevations live in the
 * vertex z values from loadCoords(0), rebuilt from the last vertex back to the first against the
 * shared terrain in csiEMTrasporto.territorio plus the Salto values of internal Pozzetto elements
 * in elemInterni. The model extension and the "Fognatura.Tipo" parameter decide which properties
 * are hidden, which commands and columns appear and which formula and roughness apply. Rain and
 * foul inputs are gathered from AreaColante and AreaConsumo objects whose Recapito names this
 * collector.
 */
using Geosim;using Geosim.GIS;using System;using System.IO;using System.Collections.Generic;using System.Drawing.Design;using System.Text;using System.Diagnostics;using System.Runtime.InteropServices;using System.ComponentModel;namespace selbeZa{public class csiCollettoreScarico:csiEMTIInterrato{private const string catDatiQNera="D.1) Dati portata nera";private const string catDatiQPioggia="D.2) Dati portata di pioggia";private const string catVerIdrQmax="V.1) Verifica Idraulica Qmax";private const string catVerIdrQnere="V.2) Verifica Idraulica Qnere";private const string catVerIdrQnereP="V.3) Verifica Idraulica Qnere di punta";public sezIdr sez=null;public static string __defaultCategoria="Materiali.tubazioni.pvc";public static string __defaultTubo="Pvc100";public static string __opzioniVerificaVmin="";public static string __opzioniVerificaVmax="";public static string __opzioniVerificaGrmin="";public static string __opzioniVerificaGrmax="";public static double coeffRiemp=0.7;public csiCollettoreScarico(csiComponent component):base(component){}public csiCollettoreScarico(csiComponent component,int index):base(component,index){init();}public csiCollettoreScarico(csiComponent component,int index,bool bInit):base(component,index){if(bInit)init();}public override void init(){base.init();bImpianti=!getExt().Equals("fgn")&&!getExt().Equals("prffgn");if(bImpianti||csiParser.resolveB(component,"Fognatura.usaNodi")){csiEMTrasporto._ListofOrigini=component.fillLinkNameList(getTipiOrigine().ToArray(),true);csiEMTrasporto._ListofRecapiti=component.fillLinkNameList(getTipiRecapito().ToArray(),true);}if(pendenza_calc==0)pendenza_calc=pendenza;}public override void setDefault()
{base.setDefault();copyFrom(component.getObject(csiType()));Nome=component.getNextName(csiType(),"");}public override string objectName(){return"CollettoreScarico";}public override string getNewCommand(){return"cs";}public override string objectListName(){return"Collettori di Scarico";}public override int csiType(){return(int)cosmo_type.CollettoreScarico;}public override string getBlockRef(int mode){if(mode==-1)return"VUOTO";else if(mode==0)return component.getBlocksPath()+"tubaz.dwg";else if(mode==1)return component.getBlocksPath()+"freccia2.dwg";else return"";}public override int getIcon(int mode){if(mode==2)
return(int)Icons.csiIcons.csiListaFgNereVerifISO;else if(mode==3)return(int)Icons.csiIcons.csiListaFgNereVerifISO;else if(mode==4)return(int)Icons.csiIcons.csiVerificaIdraulicaPresenzaError;else if(mode==5)return(int)Icons.csiIcons.csiVerificaIdraulicaPresenzaError;else return(int)Icons.csiIcons.csiListaCollettoriScarico;}public override bool HasEtichette(){return true;}public override bool HasRiferimenti(){return false;}public override string getTooltip(csiDrawMode mode)
{string ext=component.getModelExt();string strTooltip="";string strTip=getTipologia().Nome;string strDesc=getTipologia().Descrizione;string strTipoFgn=csiParser.resolve(component,"Fognatura.Tipo");if(mode.drawmode==0){if(!ext.Contains("prfcor"))
{if(mode.viewmode>1)
{if(mode.viewmodeName.Equals("Definizione profili"))
{strTooltip+="Collettore "+Nome+"\r\n";}
else if(mode.viewmodeName.Equals("Verifica idraulica"))
{strTooltip+="Collettore "+Nome+"\r\n";if(!strTip.Equals(""))
{strTooltip+=strTip+"\r\n";if(!strDesc.Equals("")&&!strDesc.Equals(strTip))
strTooltip+=strDesc+"\r\n";}
else
strTooltip+="Tipologia non assegnata!\r\n";strTooltip+="L="+lunghezza_calc.ToString("0.##")+" m I="+pendenza_calc.ToString("0.##")+"%\r\n";if(Qo>0.1)strTooltip+="Q="+Qo.ToString("0.###")+" mc/s";else strTooltip+="Q="+(Qo*1000).ToString("0.##")+" l/s";strTooltip+=" V="+V.ToString("0.##")+" m/s Gr="+Gr.ToString("0.##")+" %\r\n";if(Qn>0&&Vmin>0)
{strTooltip+="Qn="+Qntp.ToString("0.##")+" l/s";strTooltip+=" Vmin="+Vmin.ToString("0.##")+" m/s";}
// The stored status is shown only when it reports a problem; getVerificaIdraulica writes exactly
// "OK" on success, so a passing pipe adds no line. Earlier in this branch Qo above 0.1 is shown in
// mc/s and smaller values are scaled by 1000 to l/s (0.045 becomes "Q=45 l/s").
if(!VerificaIdraulica.Equals("")&&!VerificaIdraulica.Equals("OK"))
strTooltip+="\r\n"+VerificaIdraulica;}
else if(mode.viewmodeName.Equals("Verifica statica"))
{strTooltip+="Collettore "+Nome+"\r\n";if(!strTip.Equals(""))
{strTooltip+=strTip+"\r\n";if(!strDesc.Equals("")&&!strDesc.Equals(strTip))
strTooltip+=strDesc+"\r\n";}
else
strTooltip+="Tipologia non assegnata!\r\n";strTooltip+="L="+lunghezza_calc.ToString("0.##")+" m I="+pendenza_calc.ToString("0.##")+"%\r\n";if(!TipologiaScavo.Equals(""))
strTooltip+="Tipologia di scavo="+TipologiaScavo+"\r\n";else
strTooltip+="Tipologia di scavo non assegnata\r\n";}
else if(mode.viewmodeName.Equals("Simulazione"))
{strTooltip+="Collettore "+Nome+"\r\n";strTooltip+="flow="+ExtConvert.ToString(flow,4)+" mc/s\r\n";strTooltip+="depth="+ExtConvert.ToString(depth,2)+" m\r\n";strTooltip+="velocity="+ExtConvert.ToString(velocity,2)+" m/s\r\n";strTooltip+="volume="+ExtConvert.ToString(volume,2)+" mc\r\n";}}
else
{strTooltip+="Collettore "+Nome+"\r\n";if(!strTip.Equals(""))
{strTooltip+=strTip+"\r\n";if(!strDesc.Equals("")&&!strDesc.Equals(strTip))
strTooltip+=strDesc+"\r\n";}
else
strTooltip+="Tipologia non assegnata!\r\n";if(ext.Contains("meteor"))
{strTooltip+=Origine+"-->"+Recapito+"\r\n";strTooltip+="Qo="+(Qo*1000).ToString("0.##")+"/Qmax="+(Qmax*1000).ToString("0.##")+" l/s\r\n";}
else if(csiParser.resolveB(component,"Fognatura.usaNodi"))
strTooltip+=Origine+"-->"+Recapito+"\r\n";if(Ac>0)strTooltip+="Ac="+Ac.ToString("0.##")+" mq ";strTooltip+="L="+Lunghezza.ToString("0.##")+" m I="+pendenza.ToString("0.##")+"%\r\n";strTooltip+="Qini="+ExtConvert.ToString(Qini)+" Qfin="+ExtConvert.ToString(Qend)+"\r\n";if(ext.Equals(".fgn")&&!strTipoFgn.Equals("bianca"))
strTooltip+="Qn="+Qn.ToString("0.##")+" l/s utenze="+Utenze.ToString();}}
else
strTooltip+="L="+Lunghezza.ToString("0.##")+" m\r\nQ="+Qo.ToString("0.##")+" mc/s\r\n";}
else if(mode.drawmode==2)
{coords=loadCoords(mode.drawmode);double Qini=coords[0].z;double DeltaZ=pendenza*Lunghezza/100;double nSalti=getNumSalti(coords.Length,true);double quota1=0,quota2=0;string t="";DeltaZ+=nSalti;
// The first matching tag picks which pair of values is shown. Each value is terrain elevation at
// an end vertex minus its stored z, reduced by the shape height where the tag needs it, and at the
// last vertex also by the summed drops. DeltaZ above adds those drops to the slope drop: pendenza
// 2 and Lunghezza 50 give 1.0, and 0.3 of drops make Disl 1.3.
if(mode.tags.Contains("cielo"))
{t="Qcielo";quota1=csiEMTrasporto.territorio.getZ(coords[0].x,coords[0].y,uSdM.m)-coords[0].z;quota2=csiEMTrasporto.territorio.getZ(coords[coords.Length-1].x,coords[coords.Length-1].y,uSdM.m)-coords[coords.Length-1].z-nSalti;}
else if(mode.tags.Contains("hu"))
{t="hu";quota1=h;quota2=h;}
else if(mode.tags.Contains("asse"))
{csiForma2D f=getTipologia().Forma2D;if(f!=null)
{t="Qasse";quota1=csiEMTrasporto.territorio.getZ(coords[0].x,coords[0].y,uSdM.m)-coords[0].z-f.getAltezza(uSdM_L.m)/2;quota2=csiEMTrasporto.territorio.getZ(coords[coords.Length-1].x,coords[coords.Length-1].y,uSdM.m)-coords[coords.Length-1].z-f.getAltezza(uSdM_L.m)-nSalti;}}
else if(mode.tags.Contains("fondo"))
{csiForma2D f=getTipologia().Forma2D;if(f!=null)
{t="Qfondo";quota1=csiEMTrasporto.territorio.getZ(coords[0].x,coords[0].y,uSdM.m)-coords[0].z-f.getAltezza(uSdM_L.m);quota2=csiEMTrasporto.territorio.getZ(coords[coords.Length-1].x,coords[coords.Length-1].y,uSdM.m)-coords[coords.Length-1].z-f.getAltezza(uSdM_L.m)-nSalti;}}
// The bracketed pair is written only when a tag matched and, for "asse" and "fondo", the typology
// has a 2D shape; otherwise t stays empty and the line is left out.
strTooltip+="Collettore "+Nome+"\r\n";if(!strTip.Equals(""))
strTooltip+=strTip+"\r\n";strTooltip+="L="+Lunghezza.ToString("0.##")+"m I="+pendenza.ToString("0.##")+"%\r\n";strTooltip+="Zini="+Qini.ToString("0.##")+"m Disl="+DeltaZ.ToString("0.##")+"m\r\n";if(!t.Equals(""))strTooltip+=t+"=["+quota1.ToString("0.##")+","+quota2.ToString("0.##")+"]m\r\n";if(!TipologiaScavo.Equals(""))strTooltip+="TipoScavo: "+TipologiaScavo+"\r\n";else strTooltip+="TipoScavo: non presente\r\n";}
else if(mode.drawmode==3)
{strTooltip+="Collettore "+Nome+"\r\n";if(!strTip.Equals(""))
strTooltip+=strTip+"\r\n";if(sezioneTracciato!=null)
{double Q=getQuotaProgetto(sezioneTracciato.LocalProg)-(diametro/1000);strTooltip+="Quota fondo progetto="+Q.ToString("0.##")+"\r\n";}}
else if(mode.drawmode==4)
{strTooltip+="Collettore "+Nome+"\r\n";if(!strTip.Equals(""))
strTooltip+=strTip+"\r\n";if(getExt()=="dep")
strTooltip+="Qo="+(Qo*3600).ToString("0")+"/"+(Qmax*3600).ToString("0")+" mc/h\r\n";else
strTooltip+="Qo="+(Qo*1000).ToString("0.##")+"/"+(Qmax*1000).ToString("0.##")+"\r\n";}
// Hidden property names gather by model extension: "fgn"/"prffgn" hide rain inputs for a "nera"
// network and foul-flow inputs for a "bianca" one. They also hide simulation fields unless
// simulation is active, and hide diameters for shapes other than "Circolare cava" or "Ovoidale".
// X, Y and Z are hidden for every extension. "dep" and the SS task mode add their own entries
// after the branch, so duplicates with the branch lists are possible and harmless to a name list.
return strTooltip;}public override string[]getHideProperties()
{List<string>list=new List<string>(base.getHideProperties());string ext=getExt();list.AddRange(new string[]{"X","Y","Z"});if(ext.Equals("fgn")||ext.Equals("prffgn"))
{if(!csiParser.resolveB(component,"Fognatura.usaNodi"))
list.AddRange(new string[]{"Origine","Recapito"});string tipofogn=csiParser.resolve(component,"Fognatura.Tipo");if(tipofogn.ToLower().Equals("nera"))
{list.AddRange(new string[]{"Ac","Phi","Wp","tr","Qpt",
"Kinvaso","u","tc"});list.AddRange(new string[]{"Qo","V","h","Gr","hc","Froude","Alveo"});}
else if(tipofogn.ToLower().Equals("bianca"))
list.AddRange(new string[]{"Utenze","Qn","Qnt",
"Vmin","Tdet","GrNere","hmin","Qntp","hnp","Vnp","Kp"});if((!csiTaskManager.isEI()||!getApp().getFlag("Simulazione"))||!component.IsActiveAmbienteSimulazione())
list.AddRange(new string[]{"flow","depth","velocity","volume","capacity","flow_max","velocity_max"});if(!getTipologia().Forma2D.Tipo.Equals("Circolare cava")&&!getTipologia().Forma2D.Tipo.Equals("Ovoidale"))
list.AddRange(new string[]{"diametro","diametroInterno"});list.Add("Cs");list.AddRange(new string[]{"XLog","YLog","ZLog","CoordinateLog"});if(csiTaskManager.isEI()&&!csiParser.resolve(component,"csiCalcoloFognatura.Metodo").Equals("Invaso-K"))
list.Add("Kinvaso");}
else if(ext.Equals("prfcor"))
{list.AddRange(new string[]{"TipologiaScavo",
"Origine","Recapito","Ac","Phi","Wp","tr"});list.AddRange(new string[]{"flow","depth","velocity","volume",
"capacity","flow_max","velocity_max"});list.AddRange(new string[]{"Utenze","Qn","Qnt",
"Vmin","Tdet","GrNere","hmin","Qntp","hnp","Vnp","Kp"});list.AddRange(new string[]{"Kinvaso","u","tc","Qpt","Cs",
"lunghezza_calc","pendenza_calc","VerificaIdraulica"});}
else
{list.Add("TipologiaScavo");list.AddRange(new string[]{"flow","depth","velocity","volume","capacity","flow_max","velocity_max"});list.AddRange(new string[]{"Ac","Phi","Wp","tr","Qpt",
"Kinvaso","u","tc"});list.AddRange(new string[]{"hc","Froude","Alveo"});list.AddRange(new string[]{"Utenze","Qn","Qnt","Vmin",
"Tdet","GrNere","hmin","Qntp","hnp","Vnp","Kp"});}if(ext.Equals("dep"))
list.AddRange(new string[]{"Cs","VerificaIdraulica"});if(csiTaskManager.isSS())
list.Add("tr");return list.ToArray();}public override csiCheck getCheck(csiObject.checkMode mode)
{csiCheck check=base.getCheck(mode);if(!check.bResult)
return check;else if(mode==csiObject.checkMode.verify&&pendenza_calc==0)
return csiCheck.getFalse("Pendenza nulla");else
{if(bImpianti)
{if(mode==csiObject.checkMode.verify&&(Origine.Equals("")||Origine.Equals("(non assegnato)")))
return csiCheck.getFalse("Origine mancante");if(mode==csiObject.checkMode.verify&&(Recapito.Equals("")||Recapito.Equals("(non assegnato)")))
return csiCheck.getFalse("Recapito mancante");if(mode==csiObject.checkMode.verify&&Origine.Equals(Recapito))
return csiCheck.getFalse("Origine e recapito coincidono");}
else if(mode==csiObject.checkMode.chart)
{if(K==0)return csiCheck.getFalse("Scabrezza non assegnata");if(pendenza_calc==0)return csiCheck.getFalse("Pendenza nulla");return csiCheck.getTrue();}
// Reached when the base check passed and no rule above failed. The slope and origin/recipient
// rules apply only in verify mode, and only plant models (bImpianti) check Origine and Recapito.
// In chart mode a non-plant collector also needs a nonzero K. calc below: "Utenze" recounts users,
// stores the new Qn and returns the count. "Qn"/"Qnera" returns the foul flow for the stored
// Utenze. "Ac" sums linked areas and stores the weighted Phi and Wp. Names containing "@Ac" or
// "@Utenze" refresh those inputs and hand back the value unchanged.
return csiCheck.getTrue();}}public override bool canLoadExternalData(int mode){return true;}public override bool canSaveExternalData(int mode){return true;}public override object getDefaultClass(string tipo)
{if(tipo.Equals("Tipologia"))return"Materiali.tubazioni";else return base.getDefaultClass(tipo);}public override double calc(object sender,string varname,double value)
{if(varname.Equals("Utenze"))
{int numutenze=getNumUtenze();Qn=calcQnera(numutenze);return numutenze;}
else if(varname.Equals("Qnera")||varname.Equals("Qn"))return calcQnera(Utenze);else if(varname.Equals("Ac"))
{double[]D=getParametriDeflusso("CollettoreScarico."+Nome);Phi=D[1];Wp=D[2];return D[0];}
else
{if(varname.Contains("@Ac"))
{updateAc();}
else if(varname.Contains("@Utenze"))
{updateUtenze();}
// copyFrom casts with "as" and then reads five fields, so the source must itself be a
// csiCollettoreScarico. getNewObjectList: under the SS task mode, "meteor" and "reflux" models
// offer no creation methods (null). Elsewhere drawmode 0 adds the two polyline-based methods to
// the three elevation-based ones.
return value;}}public override void copyFrom(csiObject csiObj)
{base.copyFrom(csiObj);csiCollettoreScarico collettore=csiObj as csiCollettoreScarico;Ac=collettore.Ac;Phi=collettore.Phi;tr=collettore.tr;Wp=collettore.Wp;Qn=collettore.Qn;}public override string[]getNewObjectList(int drawmode)
{if(csiTaskManager.isSS())
{if(getExt()=="meteor"||getExt()=="reflux")return null;else
{if(drawmode==0)
return new string[]{"Crea con quota iniziale e pendenza","Crea con quota iniziale e finale","Crea parallela al terreno","Crea da polilinee","Crea da polilinee 3D"};else
return new string[]{"Crea con quota iniziale e pendenza","Crea con quota iniziale e finale","Crea parallela al terreno"};}}
else
{if(drawmode==0)
return new string[]{"Crea con quota iniziale e pendenza","Crea con quota iniziale e finale","Crea parallela al terreno","Crea da polilinee","Crea da polilinee 3D"};else
return new string[]{"Crea con quota iniziale e pendenza","Crea con quota iniziale e finale","Crea parallela al terreno"};}}public override string[]getTemaProperties()
{return new string[]{"(non assegnato)","ID","diametro",
"Ac","Qo","Gr",
"V"};}public override string[]getConfigurationParametersForModify()
{return new string[]{"Ac"};}public override string[]getConfigurationParametersForCompare()
{return new string[]{"Qo"};}public static void getSimulData(csiComponent component)
{csiObject[]collettori=component.getObjects((int)cosmo_type.CollettoreScarico);if(collettori!=null)
{foreach(csiCollettoreScarico c in collettori)
{double maxflow=0;double maxvelocity=0;csiObject[]simdata=component.getSimulRec(c.getLinkName());if(simdata!=null)
{foreach(csiObject d in simdata)
{string opz=d.getVarS("Var");double value=d.getVarD("Value");if(opz.Equals("flow"))
{if(value>maxflow)maxflow=value;}
else if(opz.Equals("velocity"))
{if(value>maxvelocity)maxvelocity=value;}}}
// Every collector is written, so one with no simulation records ends with 0 for both maxima.
// Because the running maxima start at 0, records that are all negative also yield 0.
c.setVar("flow_max",maxflow);c.setVar("velocity_max",maxvelocity);}}}public override bool isEnabledCommand(string title,csiDrawMode mode)
{if(title!=null)
{if(title.Equals("Crea immissione")&&mode.drawmode==2)
return false;if(title.Equals("Disegna profilo")&&mode.drawmode==2)
return false;if(title.Equals("Etichette")&&mode.drawmode==2)
return false;}
// In drawmode 2 three commands are turned off here before the base class decides the rest; a null
// title skips these checks.
return base.isEnabledCommand(title,mode);}public override Dictionary<string,csiActionCommand>getCommands()
{Dictionary<string,csiActionCommand>commands=base.getCommands();if(Equals(commands,null))
commands=new Dictionary<string,csiActionCommand>();if(!bImpianti)
{csiActionCommand act;string tipofogn=csiParser.resolve(component,"Fognatura.Tipo");if(csiActionCommand.CheckFlag(component,this,"Solutore",false))
{act=new csiActionCommand(component,this);act.cmd=12;act.ot_type=csiType();act.objID=ID;act.title="Grafici";act.icon=(int)Icons.csiIcons.GrafiFognatura;act.bDataEditView=true;act.bCADView=true;act.bDataListView=true;commands.Add(act.title,act);}
// Table commands use cmd 1 with a distinct mode. checkActionCommand maps each mode to its column
// list, and getIcon gives modes 2 to 5 their own icons.
if(getExt()=="fgn")
{act=new csiActionCommand(component,this);act.cmd=1;act.bRO=true;act.ot_type=csiType();act.objID=ID;act.mode=1;act.title="Geometria";act.menu_group="Tabelle";act.icon=getIcon(1);act.bDataListView=true;act.bListAction=true;act.bNoObjAction=true;commands.Add(act.title,act);}
// cmd is taken as the current count plus one so it does not clash with commands already in the
// dictionary. ExecuteAction finds this entry by its title, "Profilo corrente", not by number.
if(getExt()=="prfcor")
{act=new csiActionCommand(component,this);act.cmd=commands.Count+1;act.bSend2obj=true;act.ot_type=(int)cosmo_type.DatiProfiloCorrente;act.icon=(int)Icons.csiIcons.csiLongitudinale;act.title="Profilo corrente";act.bDataEditView=true;act.bDataListView=true;act.bCADView=true;commands.Add(act.title,act);}
// The data tables are offered only outside the simulation environment. The foul-flow table is
// skipped for a "bianca" network.
if(!csiComponent.bAmbienteSimulazione)
{if(getExt()=="fgn"&&!tipofogn.ToLower().Equals("bianca"))
{act=new csiActionCommand(component,this);act.cmd=1;act.bRO=true;act.ot_type=csiType();act.objID=ID;act.mode=2;act.title="Dati Nere";act.menu_group="Tabelle";act.icon=getIcon(2);act.bDataListView=true;act.bListAction=true;act.bNoObjAction=true;commands.Add(act.title,act);}
// Rain data and its verification table are offered for any network type except "nera", and share
// the same menu group.
if(getExt()=="fgn"&&!tipofogn.ToLower().Equals("nera"))
{act=new csiActionCommand(component,this);act.cmd=1;act.bRO=true;act.ot_type=csiType();act.objID=ID;act.mode=3;act.title="Dati Pioggia";act.menu_group="Tabelle";act.icon=getIcon(3);act.bDataListView=true;act.bListAction=true;act.bNoObjAction=true;commands.Add(act.title,act);act=new csiActionCommand(component,this);act.cmd=1;act.bRO=true;act.ot_type=csiType();act.objID=ID;act.mode=4;act.title="Verifiche";act.menu_group="Tabelle";act.icon=getIcon(4);act.bDataListView=true;act.bListAction=true;act.bNoObjAction=true;commands.Add(act.title,act);}
// Foul-flow verification (mode 5) shows the Qnt, Qntp, Vmin, hmin and GrNere columns.
if(getExt()=="fgn"&&!tipofogn.Equals("bianca"))
{act=new csiActionCommand(component,this);act.cmd=1;act.bRO=true;act.ot_type=csiType();act.objID=ID;act.mode=5;act.title="Verifiche nere";act.menu_group="Tabelle";act.icon=getIcon(5);act.bDataListView=true;act.bListAction=true;act.bNoObjAction=true;commands.Add(act.title,act);}
// Uniform-flow table (mode 6) lists the results veridr writes: Qo, V, hmax, Alveo, Froude and hc.
if(getExt()=="fgn")
{act=new csiActionCommand(component,this);act.cmd=1;act.bRO=true;act.ot_type=csiType();act.objID=ID;act.mode=6;act.title="Moto uniforme";act.menu_group="Tabelle";act.icon=getIcon(6);act.bDataListView=true;act.bListAction=true;act.bNoObjAction=true;commands.Add(act.title,act);}}
// "Crea immissione" runs in the CAD view and is matched in ExecuteAction by title prefix;
// bRefreshView is false because that handler redraws the affected collectors itself.
if(getExt()=="fgn")
{act=new csiActionCommand(component,this);act.bSend2obj=true;act.cmd=commands.Count+1;act.ot_type=csiType();act.title="Crea immissione";act.icon=(int)Icons.csiIcons.csiListaCollettoriScarico;act.bRefreshView=false;act.bCADView=true;commands.Add(act.title,act);}}
else
{commands.Remove("Sposta su");commands.Remove("Sposta giù");commands.Remove("Disegna profilo");commands.Remove("Sezione trasversale");commands.Remove("Allinea al precedente");commands.Remove("Allinea al successivo");commands.Remove("Assegna quota iniziale e finale");commands.Remove("Visualizza elementi interni");commands.Remove("Inserisci PozzettoFogna");}
// checkActionCommand sets columns only for table commands (cmd 1). "meteor"/"reflux" and "dep" use
// fixed lists whatever the mode. Other models choose by mode, and mode 0 shows Origine and
// Recapito only when "Fognatura.usaNodi" is set. A mode with no entry leaves columns unchanged.
return commands;}public override csiActionCommand checkActionCommand(csiActionCommand ac)
{if(ac.cmd==1)
{if(ExtStrings.existsString(getExt(),"meteor;reflux"))
ac.columns="Nome;Tipologia;lunghezza_calc;pendenza_calc;Origine;Recapito;Qo";else if(getExt()=="dep")
ac.columns="Nome;Origine;Recapito;Tipologia;lunghezza_calc;pendenza_calc;Qo";else
{if(ac.mode==0)
{if(csiParser.resolveB(component,"Fognatura.usaNodi"))
ac.columns="Nome;Origine;Recapito;Tipologia;Lunghezza;Qini;Qend;pendenza;TipologiaScavo;Stile;Tags";else
ac.columns="Nome;Tipologia;Lunghezza;Qini;Qend;pendenza;TipologiaScavo;Stile;Tags";}
else if(ac.mode==1)
ac.columns="Nome;Tipologia;Lunghezza;pendenza";else if(ac.mode==2)
ac.columns="Nome;Tipologia;Scabrezza;dm;Utenze;Cp;Qn";else if(ac.mode==3)
ac.columns="Nome;Tipologia;Scabrezza;Ac;Phi;Wp;tr";else if(ac.mode==4)
ac.columns="Nome;Tipologia;lunghezza_calc;pendenza_calc;Qo;V;Qmax;Gr;Verifica";else if(ac.mode==5)
ac.columns="Nome;Tipologia;lunghezza_calc;pendenza_calc;Qnt;Qntp;Vmin;hmin;GrNere;Qmax";else if(ac.mode==6)
ac.columns="Nome;Tipologia;Qo;V;hmax;Alveo;Froude;hc";else if(ac.mode==7)
ac.columns="Nome;Tipologia";else if(ac.mode==8)
ac.columns="Nome;Tipologia;flow;depth;velocity;volume;capacity";else if(ac.mode==9)
ac.columns="Nome;Tipologia;flow_max;velocity_max";}}return ac;}public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3)
{string cmd=component.getCommandKey(getCommands(),action);if(cmd.Equals("Profilo corrente"))
{if(recalc("@profilo"))
{createSez();csiActionCommand.ShowMessage(component,this,"Q[mc/s]="+ExtConvert.ToString(Qo)+" I[%]="+ExtConvert.ToString(pendenza)+" "+Alveo+" hu="+ExtConvert.ToString(h/100)+" hc="+ExtConvert.ToString(hc));double ho=sez.getHTot()*0.5;string tmp=ExtConvert.ToString(ho);tmp=csiActionCommand.getInputNumber(component,this,"Inserire altezza iniziale","[0.1;"+sez.getHTot().ToString()+"]",tmp,300);if(tmp.Equals("")||tmp.Equals("0"))return true;ho=ExtConvert.ToDouble(tmp);if(ho>=sez.getHTot())return true;PrfCor p=new PrfCor();p.tipocalcolo=0;p.ho=ho;p.pend=pendenza/100;p.Q=Qo;p.sez=sez;p.L=Lunghezza;p.Calculate();if(p.results.Count>0)
{component.clearData((int)cosmo_type.DatiProfiloCorrente);foreach(PrfCor.DatiProfilo r in p.results)
{csiPrfCorData.add(component,r.h,r.E,r.DE,r.J,r.Jm,r.DS,r.S,r.Spinta);}}
// The editor opens even when the profile produced no rows; in that case earlier profile data was
// not cleared and is shown again. Before this, the user's starting depth defaults to half the
// section height (0.5 m gives 0.25). An empty or "0" answer, or a depth at or above the full
// height, ends the command before calculation.
csiActionCommand.ShowListEditor(component,this,(int)cosmo_type.DatiProfiloCorrente,cmd,true);}
// True is returned whether or not a profile was computed, so the action counts as handled and does
// not reach the base class.
return true;}
else if(cmd.StartsWith("Crea immissione"))
{csiDrawMode drawmode=((IEdsCADView)sender).getCsiDrawMode();drawmode.view.changeLayer(getLayerName(drawmode));point3D[]pts=csiActionCommand.getPolyline(component,sender,"inserisci immissione dal punto di connessione:");if(pts!=null&&pts.Length>=2)
{double minprog=1;double tol=csiEMTrasporto.tolleranzaXYselezione;point3D p=pts[0];if(p!=null)
{coords=loadCoords(0);csiProduct c=null;double minprog2=0;int iv=csiRappresentazioneMultiLinea.getNearestVertex(this,drawmode,Convert.ToDouble(p.x),Convert.ToDouble(p.y));double dist=geometry.getDist(p,coords[iv-1],true);if(iv>1&&iv<coords.Length&&dist<=tol)
c=csiRappresentazioneMultiLinea.splitByVertex(this,drawmode,iv);else if(dist>tol)
{minprog2=csiRappresentazioneMultiLinea.getProgByPoint(this,drawmode,p.x,p.y,true);if(minprog2!=-100&&minprog2>=minprog)
{c=splitByProg(drawmode,minprog2,tol);if(c!=null)
{c.coords=c.loadCoords(0);if(c.coords!=null){pts[0]=c.coords[0];dist=0;}}}}
// The connection point is the first picked vertex. Near an interior vertex (within tolerance) the
// collector is split there. Farther away, it is split at the point's progressive, but only when
// getProgByPoint did not return -100 and the progressive is at least 1. The first point then snaps
// to the start of the new downstream piece and dist becomes 0. Near the first or last vertex
// nothing is split and c stays null.
if(dist<=tol)
{if(c!=null)
{updateDivide(c);redraw();c.redraw();}
// updateDivide shares Ac, Utenze and Qn between the two pieces by length before both redraw. The
// new collector takes the next free name and the picked points. After invertVertex, initQuote
// gives it elevations starting from this collector's first vertex z, in all three cases tested.
csiCollettoreScarico immissione=add(component,component.getNextName(csiType()),pts);if(immissione!=null)
{csiRappresentazioneMultiLinea.invertVertex(immissione);if(c!=null)updateImmissione(this,immissione);else if(iv==1)updateImmissione(this,immissione);else if(iv==coords.Length)updateImmissione(this,immissione);immissione.redraw();}}
else
csiActionCommand.ShowMessage(component,this,"Impossibile creare l'immissione");}}
// The command returns true even when the polyline was cancelled or had fewer than two points.
return true;}
// Commands not handled here go to the base class. removeTracciati below calls onRemoving on each
// Riferimenti object linked to this collector and, when a CAD view is given, removes it from the
// drawing. Only then are the stored rows cleared.
return base.ExecuteAction(sender,action,param1,param2,param3);}public override List<int>getTipoElementiInterni()
{List<int>types=new List<int>();types.Add((int)cosmo_type.Pozzetto);return types;}public void removeTracciati(IEdsCADView cadView)
{csiObject[]elementi=component.getObjects((int)cosmo_type.Riferimenti,"Elemento",getLinkName());if(elementi!=null)
{foreach(csiObject c in elementi)
{c.onRemoving();if(cadView!=null)c.removeFromDraw(cadView);}}
// Failures while clearing the Riferimenti and DatiTracciatoAltimetrico rows are swallowed, so
// removal of the drawn objects above still stands.
try
{component.clearData((int)cosmo_type.Riferimenti,"Elemento",getLinkName());component.clearData((int)cosmo_type.DatiTracciatoAltimetrico,"Elemento",getLinkName());}
catch{}}public void removeTracciatoAltimetrico(IEdsCADView cadView)
{try
{component.clearData((int)cosmo_type.DatiTracciatoAltimetrico,"Elemento",getLinkName());}
catch{}}public override void removeFromDraw(IEdsDrawView cadview)
{base.removeFromDraw(cadview);if(Equals(elemInterni,null))elemInterni=getElementiInterni(cadview.getCsiDrawMode());if(!Equals(elemInterni,null))
{foreach(csiObject c in elemInterni)c.removeFromDraw(cadview);}}public override void fillDataPic(ref csiProfilo.dataPic pic,double prog)
{if(csiEMTrasporto.territorio==null)csiEMTrasporto.territorio=(csiTerritorio)component.getTerritorio();pic.ptXY=getPointByProg(prog);if(pic.ptXY!=null)pic.ptXY.z=getQuotaProgetto(prog);pic.Qt=Math.Round(csiEMTrasporto.territorio.getZ(pic.ptXY.x,pic.ptXY.y,uSdM.m),2);pic.Qfp=pic.ptXY.z;pic.link=new csiObjectLink(getLink());csiTipologia t=getTipologia();csiForma2D s=t.Forma2D;if(s==null)return;double h=0,sp2=0,sp=s.getSpessore(uSdM_L.m);if(getTipologiaScavo()!=null)sp2=getTipologiaScavo().getParameter("sp_posa")/100;if(s.Tipo.StartsWith("Circolare")||s.Tipo.StartsWith("Ovoidale"))h=s.getAltezzaNetta(uSdM_L.m);double qp=getQuotaProgetto(prog);pic.Qcp=qp;pic.Qsc=pic.Qcp-sp-h;pic.Qfp=pic.Qsc-sp;pic.Qap=pic.Qcp-(h/2);pic.Qfs=pic.Qfp-sp2;pic.h=getParamByProg(pic.Progressiva,"h");pic.hu=this.h/100;pic.hc=hc;pic.Ht=pic.h+Math.Pow(this.V,2)/(2*9.81);}public override double getParamByProg(double prog,string param)
{if(getExt().Equals("prfcor")&&param.Equals("h"))
{double h=csiPrfCorData.geth(component,prog);return h;}
// Outside "prfcor", or for any parameter other than h, the uniform-flow depth is returned: h is
// stored in cm, so 25 gives 0.25 m. getQini below is terrain elevation at the first vertex minus
// its z and the shape height. It is 0 when there are no coordinates or no terrain, and a failure
// reading the height leaves that term at 0.
return this.h/100;}public override double getQini()
{if(coords==null)coords=loadCoords(0);if(coords==null)return 0;double h=0;try{h=getTipologia().Forma2D.getAltezza(uSdM_L.m);}catch{}if(csiEMTrasporto.territorio!=null)
return csiEMTrasporto.territorio.getZ(coords[0].x,coords[0].y,uSdM.m)-coords[0].z-h;else
return 0;}public override double getQend()
{if(coords==null)coords=loadCoords(0);if(coords==null)return 0;double h=0;try{h=getTipologia().Forma2D.getAltezza(uSdM_L.m);}catch{}if(csiEMTrasporto.territorio!=null)
return csiEMTrasporto.territorio.getZ(coords[coords.Length-1].x,coords[coords.Length-1].y,uSdM.m)-coords[coords.Length-1].z-getNumSalti(coords.Length,true)-h;else
return 0;}public override void recalcQuote()
{if(coords==null)coords=loadCoords(0);recalcQuote(coords[coords.Length-1].z);}public override void initQuote(double ZIni)
{csiEMTrasporto.territorio=(csiTerritorio)component.getTerritorio();double ox=0;double oy=0;coords=loadCoords(0);point3D p1=coords[0];point3D p2=coords[(coords.Length-1)];if(csiEMTrasporto.territorio!=null)
{double z1=csiEMTrasporto.territorio.getZ(p1.x,p1.y,uSdM.m);double z2=csiEMTrasporto.territorio.getZ(p2.x,p2.y,uSdM.m);double l=getLunghezza(false);double dh=(z1-z2)/l;double zt=csiEMTrasporto.territorio.getZ(ox+coords[(coords.Length-1)].x,oy+coords[(coords.Length-1)].y,uSdM.m);coords[(coords.Length-1)].z=ZIni;for(int i=(coords.Length-1);i>0;i--)
{double d=l-csiRappresentazioneMultiLinea.getProg(this,i,false);double zt2=csiEMTrasporto.territorio.getZ(ox+coords[i-1].x,oy+coords[i-1].y,uSdM.m);double zb2=zt-ZIni+(d*dh);zb2+=getNumSalti(i,false);coords[i-1].z=zt2-zb2;}
// The saved slope becomes the terrain slope between the end vertices. Terrain at 100 and 98 over
// l=100 gives dh 0.02 and pendenza 2. recalcQuote(z) below sets the last vertex z to the argument
// and walks back to the first. Each vertex gets its terrain elevation minus (terrain at the last
// vertex minus z plus distance from the end times pendenza/100). No drops are added in this walk,
// and nothing changes when there is no terrain.
saveCoords(0,coords);this.pendenza=dh*100;}}public override void recalcQuote(double z)
{csiEMTrasporto.territorio=(csiTerritorio)component.getTerritorio();double ox=0;double oy=0;coords=loadCoords(0);if(csiEMTrasporto.territorio!=null)
{point3D p1=coords[0];point3D p2=coords[(coords.Length-1)];double z1=csiEMTrasporto.territorio.getZ(p1.x,p1.y,uSdM.m);double z2=csiEMTrasporto.territorio.getZ(p2.x,p2.y,uSdM.m);double l=getLunghezza(false);double dz=z2-z;double dp=l*this.pendenza/100;coords[(coords.Length-1)].z=z;for(int i=(coords.Length-1);i>0;i--)
{double d=l-csiRappresentazioneMultiLinea.getProg(this,i,false);double zt2=csiEMTrasporto.territorio.getZ(ox+coords[i-1].x,oy+coords[i-1].y,uSdM.m);double zp=d*this.pendenza/100;double dziv=dz+zp;coords[i-1].z=zt2-dziv;}
// onQini turns a requested start value into an end z for recalcQuote. Qini 1.5, pendenza 1 and
// length 100 with no drops give Z 0.5; terrain 100 at the end and shape height 0.3 then give
// 100-0.5-0.3 = 99.2. onQend applies the same terrain, drop and height terms directly to Qend.
// Both do nothing until coordinates are loaded.
saveCoords(0,coords);}}public override void onQini(double Qini)
{if(coords!=null)
{double s=getNumSalti(coords.Length,true);double Z=Qini-pendenza/100*getLunghezza(false)-s;double Zv=csiEMTrasporto.territorio.getZ(coords[coords.Length-1].x,coords[coords.Length-1].y,uSdM.m);double h=0;try{h=getTipologia().Forma2D.getAltezza(uSdM_L.m);}catch{}recalcQuote(Zv-Z-s-h);}}public override void onQend(double Qend)
{if(coords!=null)
{double s=getNumSalti(coords.Length,true);double Zv=csiEMTrasporto.territorio.getZ(coords[coords.Length-1].x,coords[coords.Length-1].y,uSdM.m);double h=0;try{h=getTipologia().Forma2D.getAltezza(uSdM_L.m);}catch{}recalcQuote(Zv-Qend-s-h);}}public override void onPendenza()
{if(coords==null)coords=loadCoords(0);if(coords!=null)
{recalcQuote(coords[coords.Length-1].z);refresh();redraw();}}public static csiCollettoreScarico add(csiComponent component,string Name,point3D[]coords)
{csiCollettoreScarico newObj=new csiCollettoreScarico(component);newObj.createDataRow();newObj.setDefault();if(Equals(component.getObject(newObj.csiType(),"Nome",Name),null))
{if(!Name.Equals(""))
newObj.Nome=Name;else
newObj.Nome=component.getNextName(newObj.csiType());}
// If the requested name is already taken, the default name from setDefault is kept. A zero default
// slope becomes 1 so recalcQuote never lays a flat pipe. updateDivide below splits by length
// share: lengths 30 and 70 give rap 0.3, so Ac 1000 becomes 300 here and 700 downstream, and
// Utenze and Qn split the same way. Phi, tr and Wp are copied unchanged.
if(coords!=null)
newObj.saveCoords(0,coords);if(newObj.pendenza==0)newObj.pendenza=1;component.addNewObject(newObj);return newObj;}public override void updateDivide(csiProduct valle)
{csiCollettoreScarico collValle=valle as csiCollettoreScarico;double tl=getLunghezza(0)+valle.getLunghezza(0);double rap=getLunghezza(0)/tl;double ac1=Ac;Ac=ac1*rap;collValle.Ac=ac1*(1-rap);collValle.Phi=Phi;collValle.tr=tr;collValle.Wp=Wp;double u1=Utenze;double q1=Qn;Utenze=u1*rap;Qn=q1*rap;collValle.Utenze=u1*(1-rap);collValle.Qn=q1*(1-rap);}public void updateImmissione(csiCollettoreScarico monte,csiCollettoreScarico immissione)
{monte.coords=monte.loadCoords(0);point3D cPrev=monte.coords[0];immissione.initQuote(cPrev.z);}public override csiVerificaIdraulica getVerificaIdraulica(int mode)
{veridr();csiVerificaIdraulica vIdraulica=new csiVerificaIdraulica();vIdraulica.Qp=Qo;vIdraulica.V=V;vIdraulica.Qmax=Qmax;if(!__opzioniVerificaVmin.Equals(""))
vIdraulica.Vmin=csiParser.resolveD(component,__opzioniVerificaVmin);if(!__opzioniVerificaVmax.Equals(""))
vIdraulica.Vmax=csiParser.resolveD(component,__opzioniVerificaVmax);if(!__opzioniVerificaGrmin.Equals(""))
vIdraulica.Grmin=csiParser.resolveD(component,__opzioniVerificaGrmin);if(!__opzioniVerificaGrmax.Equals(""))
vIdraulica.Grmax=csiParser.resolveD(component,__opzioniVerificaGrmax);setVarD("Qmax",vIdraulica.Qmax);vIdraulica.bResult=vIdraulica.Qp<=vIdraulica.Qmax&&vIdraulica.Qp!=0;if(vIdraulica.Qp==0)
vIdraulica.status="Qo=0";else if(vIdraulica.bResult)
vIdraulica.status="OK";else
vIdraulica.status="Qo>Qmax: "+vIdraulica.Qp.ToString("0.######")+">"+vIdraulica.Qmax.ToString("0.######");if(vIdraulica.Vmin>0||vIdraulica.Vmax>0||vIdraulica.Grmin>0||vIdraulica.Grmax>0)
{bool b1=vIdraulica.Vmin>0&&V<vIdraulica.Vmin;bool b2=vIdraulica.Vmax>0&&V>vIdraulica.Vmax;bool b3=vIdraulica.Grmin>0&&Gr<vIdraulica.Grmin;bool b4=vIdraulica.Grmax>0&&Gr>vIdraulica.Grmax;if(b1|b2|b3|b4)
{vIdraulica.bResult=false;vIdraulica.status="Limiti di verifica non soddisfatti";}}
setVarS("VerificaIdraulica",vIdraulica.status);if(vIdraulica.bResult)
vIdraulica.color=new csiColor((byte)0,(byte)255,(byte)0);else
vIdraulica.color=new csiColor((byte)255,(byte)0,(byte)0);return vIdraulica;}public override csiVerifica getVerifica(int mode)
{csiVerificaIdraulica vidr=null;csiVerificaStatica vstatic=null;vidr=getVerificaIdraulica(mode);if(!Equals(vidr,null)&&!Equals(vstatic,null))
{vidr.status=vidr.status+"-"+vstatic.status;return vidr;}
else if(!Equals(vidr,null))return vidr;else if(!Equals(vstatic,null))return vstatic;else return base.getVerifica(mode);}public override double getZini()
{double zini=0;try{zini=csiParser.resolveD(component,"Fognatura.Zini");}
catch{zini=base.getZini();}
// A parameter that cannot be resolved falls back to the base-class start elevation. getDeltaZ
// below follows the same pattern with "Fognatura.deltaZ".
return zini;}public override double getDeltaZ()
{double dz=0;try{dz=csiParser.resolveD(component,"Fognatura.deltaZ");}
catch{dz=base.getDeltaZ();}
// Recipients default to Pozzetto objects. Origin types depend on the model: "dep" accepts Pozzetto
// plus the treatment-stage types listed, and any other model accepts Pozzetto and
// ImpiantoDepurazione.
return dz;}public override int getTipoRecapito()
{return(int)cosmo_type.Pozzetto;}public override List<int>getTipiOrigine()
{List<int>types=new List<int>();if(getExt().Equals("dep"))
{types.Add((int)cosmo_type.Pozzetto);types.Add((int)cosmo_type.DEP_Srilling);types.Add((int)cosmo_type.DEP_VascaSpandimento);types.Add((int)cosmo_type.DEP_TrattamentoChimico);
types.Add((int)cosmo_type.DEP_Presliffaggio);types.Add((int)cosmo_type.DEP_Ustione);types.Add((int)cosmo_type.DEP_Flottazione);
types.Add((int)cosmo_type.DEP_Disabbiatura);}
else
{types.Add((int)cosmo_type.Pozzetto);types.Add((int)cosmo_type.ImpiantoDepurazione);}
// The recipient list repeats the origin list and, for "dep" models, also accepts
// DEP_FiltroBiologico and DEP_VascaImhoff. init passes both lists to fillLinkNameList to fill the
// Origine and Recapito choices.
return types;}public override List<int>getTipiRecapito()
{List<int>types=new List<int>();if(getExt().Equals("dep"))
{types.Add((int)cosmo_type.Pozzetto);types.Add((int)cosmo_type.DEP_Srilling);types.Add((int)cosmo_type.DEP_VascaSpandimento);types.Add((int)cosmo_type.DEP_TrattamentoChimico);
types.Add((int)cosmo_type.DEP_Presliffaggio);types.Add((int)cosmo_type.DEP_Ustione);types.Add((int)cosmo_type.DEP_Flottazione);
types.Add((int)cosmo_type.DEP_Disabbiatura);types.Add((int)cosmo_type.DEP_FiltroBiologico);types.Add((int)cosmo_type.DEP_VascaImhoff);}
else
{types.Add((int)cosmo_type.Pozzetto);types.Add((int)cosmo_type.ImpiantoDepurazione);}
// getNumSalti() counts internal elements with a nonzero Salto, not their heights. It returns 0
// when elemInterni has not been loaded, since this overload does not load it.
return types;}public override int getNumSalti()
{int numSalti=0;if(Equals(elemInterni,null))
return numSalti;foreach(csiObject p in elemInterni)
if(p.getVarD("Salto")!=0)numSalti++;return numSalti;}public override double getSalto(int i)
{if(Equals(elemInterni,null))
return 0;foreach(csiObject p in elemInterni)
{double salto=p.getVarD("Salto");if(salto==0)
continue;string V_LinkPos=p.getVarS("LinkPos");if(V_LinkPos.Equals(""))
continue;if(V_LinkPos.Equals(i.ToString()))return salto;if(V_LinkPos.Equals("v"+i.ToString()))return salto;if(V_LinkPos.StartsWith("p"))
continue;}
// getSalto returns the first nonzero Salto whose LinkPos is the vertex number alone or with a "v"
// prefix, and 0 if none matches; "p" positions are skipped. getNumSalti(v, ...) below sums drop
// heights, not a count: vertices 1 to v-1, vertex v when included, plus "p" elements whose
// progressive lies before vertex v. Drops 0.2 at vertex 2 and 0.5 at "p35", with vertex 3 at
// progressive 40, give 0.7 for v=3 without the vertex. A v beyond the vertex count returns 0.
return 0;}public override double getNumSalti(int v,bool bIncludiSaltoVertice)
{double numSalti=0;if(elemInterni==null)elemInterni=getElementiInterni(new int[]{(int)cosmo_type.Pozzetto});if(Equals(elemInterni,null))return numSalti;if(v>coords.Length)return numSalti;for(int i=1;i<v;i++)
numSalti+=getSalto(i);if(bIncludiSaltoVertice)numSalti+=getSalto(v);double P=csiRappresentazioneMultiLinea.getProg(this,v,false);foreach(csiObject p in elemInterni)
if(p.getVarS("LinkPos").StartsWith("p"))
{if(p.getVarD("Salto")!=0)
{string sP=p.getVarS("LinkPos").Substring(1);if(!sP.Equals(""))
{double Pelem=Convert.ToDouble(sP);if(bIncludiSaltoVertice&&Pelem<=P)numSalti+=p.getVarD("Salto");else if(!bIncludiSaltoVertice&&Pelem<P)numSalti+=p.getVarD("Salto");}}}
// The progressive overload sums drops of "p" and "v" elements by progressive only. An element
// exactly at prog counts only when bIncludiSaltoProg is true, and LinkPos values with neither
// prefix are not counted here.
return numSalti;}public override double getNumSalti(double prog,bool bIncludiSaltoProg)
{double numSalti=0;checkElementiInterni();if(elemInterni!=null)
{foreach(csiObject p in elemInterni)
if(p.getVarS("LinkPos").StartsWith("p"))
{if(p.getVarD("Salto")!=0)
{string sP=p.getVarS("LinkPos").Substring(1);if(!sP.Equals(""))
{double Pelem=Convert.ToDouble(sP);if(bIncludiSaltoProg&&Pelem<=prog)numSalti+=p.getVarD("Salto");else if(!bIncludiSaltoProg&&Pelem<prog)numSalti+=p.getVarD("Salto");}}}
else if(p.getVarS("LinkPos").StartsWith("v"))
{if(p.getVarD("Salto")!=0)
{string sV=p.getVarS("LinkPos").Substring(1);if(!sV.Equals(""))
{int v=Convert.ToInt16(sV);double Pelem=csiRappresentazioneMultiLinea.getProg(this,v,false);if(bIncludiSaltoProg&&Pelem<=prog)numSalti+=p.getVarD("Salto");else if(!bIncludiSaltoProg&&Pelem<prog)numSalti+=p.getVarD("Salto");}}}}
// Only "p"-positioned elements strictly between the two progressives are returned. An unloaded
// elemInterni gives null, not an empty array.
return numSalti;}public override csiObject[]getPozzetti(double prog1,double prog2)
{List<csiObject>pozzi=new List<csiObject>();if(Equals(elemInterni,null))return null;foreach(csiObject p in elemInterni)
if(p.getVarS("LinkPos").StartsWith("p"))
{string sP=p.getVarS("LinkPos").Substring(1);if(!sP.Equals(""))
{double Pelem=Convert.ToDouble(sP);if(Pelem>prog1&&Pelem<prog2)
pozzi.Add(p);}}
// makeVertex creates one csiVertice per coordinate. Each is named "Nome.i", has LinkPos i counted
// from 1, and is placed at the vertex X and Y shifted by the reference origin when getRif returns
// one.
return pozzi.ToArray();}public virtual int getTypeVertex()
{return(int)cosmo_type.Vertice;}public override void makeVertex()
{csiRifInfo rif=getRif();coords=loadCoords(0);for(int iV=1;iV<=coords.Length;iV++)
{string Tags="";csiVertice V=new csiVertice(component);V.createDataRow();V.setDefault();V.Stile=csiEMTrasporto.StileVertice;V.Link=getLink();V.LinkPos=iV.ToString();V.Nome=Nome+"."+iV.ToString();if(rif!=null)
{V.setVar("X",rif.x+coords[iV-1].x);V.setVar("Y",rif.y+coords[iV-1].y);}
else
{V.setVar("X",coords[iV-1].x);V.setVar("Y",coords[iV-1].y);}
// getChartList adds the five simulation charts only in the simulation environment. getChartData
// maps modes 3 to 7 to flow, depth, velocity, volume and capacity in the same order as these
// names.
double prog=csiRappresentazioneMultiLinea.getProg(this,iV,false);if(iV==1||iV==csiRappresentazioneMultiLinea.getNumVertex(this))Tags+="E";else
Tags+="I";component.addNewObject(V);}}public override string[]getChartList()
{if(csiComponent.bAmbienteSimulazione)
return new string[]{"h-Q","h-V",
"Simul.flow","Simul.depth","Simul.velocity","Simul.volume","Simul.capacity"};else
return new string[]{"h-Q","h-V"};}public override csiChartData getChartData(csiChartMode mode)
{csiChartData chartData=null;if(mode.mode==1||mode.mode==2)
{createSez();if(Equals(sez,null))
return null;double Ht=sez.getHTot();chartData=new csiChartData();csiSeriesDataChart serieData=null;if(mode.mode==1)
{chartData.Title="Scala Deflusso h-Q";serieData=new csiSeriesDataChart("Q-h","Q[mc/s]","h/D",csiChartType.Line);for(double h=0.01;h<=Ht;h+=0.01)
{double Q=sez.getQu(h,pendenza/100);serieData.addPoint(Math.Round(Q,2),h/Ht);}
// Depth steps by 0.01 m from 0.01 up to the section height, so a 0.3 m section gives about 30
// points. The x axis is the flow rounded to two decimals, the y axis the fill ratio h/Ht. The
// slope is converted from percent.
chartData.addSeries(serieData);}
else if(mode.mode==2)
{chartData.Title="Scala Deflusso h-V";serieData=new csiSeriesDataChart("V-h","V[m/s]","h/D",csiChartType.Line);for(double h=0.01;h<=Ht;h+=0.01)
{double V=sez.getVu(h,pendenza/100);serieData.addPoint(Math.Round(V,2),h/Ht);}
// Modes 1 and 2 return null when no section could be built. Modes 3 to 7 take the series from the
// component's simulation records, and any other mode returns null.
chartData.addSeries(serieData);}}
else if(mode.mode==3)
chartData=component.getSimulChartData(mode,this,"flow");else if(mode.mode==4)
chartData=component.getSimulChartData(mode,this,"depth");else if(mode.mode==5)
chartData=component.getSimulChartData(mode,this,"velocity");else if(mode.mode==6)
chartData=component.getSimulChartData(mode,this,"volume");else if(mode.mode==7)
chartData=component.getSimulChartData(mode,this,"capacity");return chartData;}public void createSez()
{sezIdr.TipoFormulaPL f;if((getExt().Equals("meteor")||getExt().Equals("reflux")||getExt().Equals("dep"))&&Qo>0)
f=sezIdr.TipoFormulaPL.CW;else
f=sezIdr.getFormulaPL(csiParser.resolve(component,"CalcoloReteFognatura.Formula"));double k=K;if(k==0)k=70;if(f==sezIdr.TipoFormulaPL.CW)k=K/1000;csiTipologia tip=getTipologia();csiForma2D forma=null;if(tip!=null&&tip.Forma2D!=null)forma=tip.Forma2D;else return;if(forma.Tipo.Equals("Circolare cava"))sez=new sezCirc("S",forma.getDiametroInterno(uSdM_L.m),f,k);else if(forma.Tipo.Equals("Ovoidale"))sez=new sezOvoid("S",forma.getDiametroInterno(uSdM_L.m),f,k);else if(forma.Tipo.Equals("Rettangolare"))sez=new sezRett("S",forma.getLunghezza(uSdM_L.m),forma.getAltezza(uSdM_L.m),0,f,k);else if(forma.Tipo.Equals("Trapezia"))sez=new sezTrap("S",forma.getLunghezza(uSdM_L.m),forma.getAltezza(uSdM_L.m),Math.Tan(forma.getInclinazione()*Math.PI/180),f,k);else if(forma.Tipo.Equals("Scatolare"))sez=new sezScat("S",0,forma.getLunghezza(uSdM_L.m),forma.getAltezza(uSdM_L.m),0,0,f,k,k);else if(forma.Tipo.Equals("Scatolare con fondello centrale"))sez=new sezScat("S",1,forma.getLunghezza(uSdM_L.m),forma.getAltezza(uSdM_L.m),0,forma.getDiametro(uSdM_L.m)-forma.getSpessore(uSdM_L.m),f,k,k);else if(forma.Tipo.Equals("Scatolare con fondello laterale"))sez=new sezScat("S",2,forma.getLunghezza(uSdM_L.m),forma.getAltezza(uSdM_L.m),0,forma.getDiametro(uSdM_L.m)-forma.getSpessore(uSdM_L.m),f,k,k);else throw(new Exception("Tipo di sezione non riconosciuto!"));}public void veridr()
{try
{createSez();}
catch(Exception){return;}try
{setVarD("h",sez.gethu(Qo,pendenza_calc/100)*100);setVarD("V",sez.getVu(h/100,pendenza_calc/100));setVarD("Zita",sez.getZita(h/100));setVarD("Corda",sez.getCorda(h/100));setVarD("Chi",sez.getChi(h/100));setVarD("Sigma",sez.getSigma(h/100));setVarD("Ri",sez.getRi(h/100));setVarD("hc",sez.gethc(Qo));setVarD("Vc",sez.getVc(h/100));setVarD("Qc",sez.getQc(h/100));setVarD("Froude",sez.getFr(h/100,pendenza_calc/100));setVarD("Gr",(h/(sez.getHTot()*100))*100);if(Vmin>0)setVarD("Tdet",lunghezza_calc/Vmin/60);
else setVarD("Tdet",(double)0);
// createSez uses Colebrook-White when a "meteor", "reflux" or "dep" collector has Qo above 0,
// otherwise the configured formula. K of 0 becomes 70, but under Colebrook-White K/1000 is used.
// An unknown shape throws; veridr catches it and keeps the previous results, and a missing shape
// leaves sez as it was. h is stored first because later values read it back: Gr is
// h/(height·100)·100, so 15 cm in 0.3 m gives 50. Tdet is length/Vmin/60, so 120 m at 0.5 m/s
// gives 4 minutes. Errors in this block are swallowed.
setVarS("Alveo",sez.getTipoAlveo(Qo,pendenza_calc/100));setVarD("Qmax",sez.getQuMax(pendenza_calc/100));setVarD("Ht",sez.getHTot());if((getExt().Equals("meteor")||getExt().Equals("reflux"))&&Qo>0)
{double[]r=libf_QMeteoriche.calcQmaxCollettore(coeffRiemp,diametro-(2*spessore),K,pendenza_calc);if(r!=null)
{setVarD("Cs",r[0]/(Qo*1000));setVarD("V",r[1]);}}}
catch{}}public double[]getParametriDeflusso(string recapito)
{double Ac=0;double Wp=0;double Phi=0;double[]result=new double[3];csiObject[]aree=component.getObjects((int)cosmo_type.AreaColante,"Recapito",recapito);if(!Equals(aree,null))
{foreach(csiAreaColante a in aree)
{double sA=a.getSuperficie();Ac+=sA;Wp+=(sA*a.Wp);Phi+=(sA*a.Phi);}
// Phi and Wp are area-weighted averages: 1000 m² at Phi 0.8 plus 3000 m² at 0.4 give Ac 4000 and
// Phi (800+1200)/4000 = 0.5. A zero total area leaves both at 0 instead of dividing.
result[0]=Ac;if(Ac!=0)
{result[1]=Phi/Ac;result[2]=Wp/Ac;}}
// getNumUtenze adds the Abitanti of draining areas whose Recapito is "CollettoreScarico.<Nome>",
// the same key getParametriDeflusso is called with.
return result;}private int getNumUtenze()
{int res=0;csiObject[]areecolanti=component.getObjects((int)cosmo_type.AreaColante,"Recapito",objectName()+"."+Nome);if(!Equals(areecolanti,null))
{foreach(csiAreaColante ac in areecolanti)
{res+=ac.Abitanti;}}
// Users of consumption areas with the same Recapito are added on top of the draining-area
// inhabitants.
areecolanti=component.getObjects((int)cosmo_type.AreaConsumo,"Recapito",objectName()+"."+Nome);if(!Equals(areecolanti,null))
{foreach(csiAreaConsumo ac in areecolanti)
{res+=ac.Utenza;}}
// calcQo reads the origin element by link name and returns its Qe plus Qinc, or 0 when none is
// found; that element must be a csiPozzettoFogna. getKp reads the peak coefficient for "fgn"
// models only, from the parameter set of the active task mode, and is 0 otherwise.
return res;}public double calcQo()
{csiPozzettoFogna pozzetto=(csiPozzettoFogna)component.getElementoByLinkName(new int[]{(int)cosmo_type.Pozzetto},Origine);if(!Equals(pozzetto,null))
return pozzetto.Qe+pozzetto.Qinc;else
return 0;}public double getKp()
{double Kp=0;if(csiTaskManager.isEI()&&getExt().Equals("fgn"))
Kp=csiParser.resolveD(component,"ProgettoReteFognatura.Kp");else if(csiTaskManager.isSS()&&getExt().Equals("fgn"))
Kp=csiParser.resolveD(component,"CalcoloReteFognatura.Kp");return Kp;}public double calcQnera(double utenza)
{double Qn=0;double dotazione=200;double coeffp=0.8;if(csiTaskManager.isEI())
{dotazione=csiParser.resolveD(component,"ProgettoReteFognatura.Dotazione");coeffp=csiParser.resolveD(component,"ProgettoReteFognatura.Cp");}
else if(csiTaskManager.isSS())
{dotazione=csiParser.resolveD(component,"CalcoloReteFognatura.Dotazione");if(dotazione==0)csiActionCommand.ShowMessage(component,this,"Controllare i parametri di dotazione e di punta nel pannello di calcolo");}
// Qn = users × per-capita allowance / 86400 × coefficient: 500 users at 200 with 0.8 give
// 500·200/86400·0.8 ≈ 0.93 l/s. Under SS only the allowance is read and the coefficient stays 0.8;
// a zero allowance shows a warning but still returns 0. invalidateCalc below flags changes to
// Tipologia, Phi and Ac as needing a full recalculation.
Qn=utenza*dotazione/86400*coeffp;return Qn;}public override bool invalidateCalc(string name)
{if(ExtStrings.existsString(name,"Tipologia;Phi;Ac"))return true;else return false;}public override bool recalc(string name)
{csiTipologia tipologia=getTipologia();if(tipologia!=null&&!tipologia.Nome.Equals("")&&!tipologia.Nome.Equals("(non assegnato)")&&!getExt().Equals("prffgn"))
{veridr();if(component.bCalculate&&invalidateCalc(name))
component.bCalculate=false;}
// recalc always reports success. veridr runs only with a named typology outside "prffgn", and an
// invalidating change clears the component's bCalculate flag. updateUtenze recounts users, derives
// Qn from the new count and then stores both.
return true;}public void updateUtenze()
{int U1=getNumUtenze();Qn=calcQnera(U1);Utenze=U1;}public void updateAc()
{double[]D=getParametriDeflusso("CollettoreScarico."+Nome);Ac=D[0];Phi=D[1];Wp=D[2];}public override csiRigoComputo addRigoComputo(csiComponent cmpComponent,csiVoceComputo voce,csiCriterioComputo criterio)
{double voceLav=0;double voceMat=Math.Round(resolveCriterioComputo(criterio),2);double voceDim=0;double vocePer=0;csiRigoComputo rigoC=csiRigoComputo.add(cmpComponent,voce,"-Collettore "+Nome+" L="+Lunghezza.ToString("0.##"),voceLav,voceMat,voceDim,vocePer);return rigoC;}[Category("V) Verifica"),Position(-1,-1),Description("Verifica idraulica")]
public string VerificaIdraulica{get{return getVarS("VerificaIdraulica");}}
/// <summary>
/// Each read recomputes the value from the typology shape height in mm and stores it, or stores 0
/// when there is no typology or shape.
/// </summary>
[Category("C) Geometria"),DisplayName("Diametro esterno"),Description("Diametro esterno equivalente o altezza del progetto"),TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.mm,uSdM.inch),Position(1,1),FilterColor(true)]
public double diametro{get{csiTipologia t=getTipologia();if(t!=null&&t.Forma2D!=null)return setVarD("diametro",t.Forma2D.getAltezza(uSdM_L.mm));else return setVarD("diametro",0);}}
/// <summary>
/// Shape wall thickness in mm, refreshed and stored on every read, 0 without a shape.
/// </summary>
[Category("C) Geometria"),Position(1,1),DisplayName("Spessore"),Description("Spessore"),TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.mm,uSdM.inch),Decimal(2)]
public double spessore{get{csiTipologia t=getTipologia();if(t!=null&&t.Forma2D!=null){csiForma2D f=t.Forma2D;if(f!=null)return setVarD("spessore",f.getSpessore(uSdM_L.mm));}return setVarD("spessore",0);}}
/// <summary>
/// Derived on read: diametro 110 and spessore 3.2 give 103.6. veridr uses this same difference for
/// the rain-capacity call on "meteor"/"reflux" models.
/// </summary>
[Category("C) Geometria"),Position(1,1),DisplayName("Diametro interno"),Description("Diametro interno equivalente"),TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.mm,uSdM.inch),Decimal(0)]
public double diametroInterno{get{return setVarD("diametroInterno",diametro-(2*spessore));}}
/// <summary>
/// The setter goes through setVarRange with the declared [0;10000] range; calc recounts users under
/// the name "Utenze".
/// </summary>
[Category(catDatiQNera),Position(-1,-1),DisplayName("Utenze"),Description("Numero di utenze di esclusiva pertinenza del collettore"+
"\nNon inserire anche quelle di collettori a monte"),Editor(
typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor)),TypeConverter(typeof(edsLibraryDoubleConverter)),
Range("[0;10000]"),Decimal(0)]
public double Utenze{set{setVarRange("Utenze",value);}get{return getVarD("Utenze");}}
/// <summary>
/// Recomputed from the task-mode parameters on every read and stored, so the setting cannot be
/// overridden from the grid.
/// </summary>
[Category(catDatiQNera),DisplayName("Kp"),Description("Coeff.di punta")]public double Kp{get{double _Kp=getKp();return setVarD("Kp",_Kp);}}
/// <summary>
/// Qn is in l/s while Qo is in mc/s; the tooltips multiply Qo by 1000 when showing it next to Qn.
/// </summary>
[Category(catDatiQNera),Position(-1,-1),DisplayName("Qnera"),Description("Portata nera del collettore"+
"\n(...) calcola in automatico la portata nera con la formula: utenza * dotazione / 86400 * Coeff.Parzializzazione"
),Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor)),TypeConverter(typeof(edsLibraryDoubleConverter)),
Range("[0;1000]"),SdM(uSdM.litri_sec,uSdM.litri_sec)]public double Qn{set{setVarRange("Qn",value);}get{return getVarD("Qn");}}
/// <summary>
/// Read-only view of the stored total foul flow in l/s; nothing in this class writes it.
/// </summary>
[Category(catVerIdrQnere),Position(-1,-1),DisplayName("Qnera media"),Description("Portata nera complessiva"),
TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.litri_sec,uSdM.litri_sec)]public double Qnt{get{return getVarD("Qnt");}}
/// <summary>
/// Peak total foul flow in l/s; the "Verifica idraulica" tooltip shows this value under the label
/// Qn.
/// </summary>
[Category(catVerIdrQnereP),Position(-1,-1),DisplayName("Qnera di punta"),Description("Portata nera complessiva alla punta"),
TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.litri_sec,uSdM.litri_sec)]public double Qntp{get{return getVarD("Qntp");}}
/// <summary>
/// Set with plain setVar, not setVarRange. veridr computes Tdet only when Vmin is above 0 and
/// otherwise stores 0.
/// </summary>
[Category(catVerIdrQnere),Position(-1,-1),DisplayName("Vmin"),Description("Velocità minima Q=Qn"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.m_sec,uSdM.m_sec)]public double Vmin{set{setVar("Vmin",value);}get{return getVarD("Vmin");}}
/// <summary>
/// Minutes, written by veridr as lunghezza_calc/Vmin/60.
/// </summary>
[Category(catVerIdrQnere),Position(-1,-1),DisplayName("Tempo di detenzione"),Description("Tempo di detenzione"),
TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.min,uSdM.min),Decimal(2)]public double Tdet{get{return getVarD("Tdet");}}
/// <summary>
/// Read-only stored rain flow total in mc/s.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Q di pioggia"),Description("Portata di pioggia complessiva"),TypeConverter(typeof(
edsLibraryDoubleConverter)),SdM(uSdM.mc_sec,uSdM.mc_sec),Decimal(4)]
public double Qpt{get{return getVarD("Qpt");}}
/// <summary>
/// Area in m², split by length share when the collector is divided. Pressing the calc editor
/// recomputes it from the draining areas together with Phi and Wp.
/// </summary>
[Category(catDatiQPioggia),Position(-1,-1),DisplayName("Area colante"),Description("Area colante"+
"\nCon il pulsante è possibile calcolare automaticamente l'area e il coeff.di afflusso da una area colante che abbia come recapito il collettore"
),Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor)),TypeConverter(typeof(edsLibraryDoubleConverter)),
Range("[0;10000000]"),SdM(uSdM.mq,uSdM.ftsq),FilterColor(true),Decimal(0)]
public double Ac{set{setVarRange("Ac",value);}get{return getVarD("Ac");}}
/// <summary>
/// Kept within [0;1] by setVarRange; the calc path stores the area-weighted average of the linked
/// areas.
/// </summary>
[Category(catDatiQPioggia),Position(-1,-1),DisplayName("Coeff.di afflusso"),Description("Coefficiente di afflusso medio"),
TypeConverter(typeof(edsLibraryDoubleConverter)),Range("[0;1]"),FilterColor(true)]
public double Phi{set{setVarRange("Phi",value);}get{return getVarD("Phi");}}
/// <summary>
/// Weighted by area like Phi when computed from draining areas; range [0;100].
/// </summary>
[Category(catDatiQPioggia),Position(-1,-1),DisplayName("Volume piccoli invasi"),Description("Volume piccoli invasi [mc/ha]\r\n" +
"Parametro utilizzato con i metodi di invaso/Iannelli"),TypeConverter(typeof(edsLibraryDoubleConverter)),Range("[0;100]")]
public double Wp{set{setVarRange("Wp",value);}get{return getVarD("Wp");}}
/// <summary>
/// Stored as an integer in minutes in [0;60]; copied unchanged to the downstream piece on a split.
/// </summary>
[Category(catDatiQPioggia),Position(-1,-1),DisplayName("Tempo di ruscellamento"),Description("Tempo di ruscellamento [min]\r\n" +
"Parametro utilizzato con i metodi cinematici/corrivazione"),Range("[0;60]")]
public int tr{set{setVarRange("tr",value);}get{return getVarI("tr");}}
/// <summary>
/// Design flow in mc/s, set without range checks. veridr reads it for depth and critical values,
/// and the hydraulic check fails whenever it is 0.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Q di progetto"),Description("Portata di progetto"),TypeConverter(typeof(
edsLibraryDoubleConverter)),SdM(uSdM.mc_sec,uSdM.mc_sec),Decimal(4),FilterColor(true)]
public double Qo{set{setVar("Qo",value);}get{return getVarD("Qo");}}
/// <summary>
/// Range [0;20] applies to grid edits; veridr stores its computed velocity directly with setVarD.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Vmax"),Description("Velocità"),TypeConverter(typeof(edsLibraryDoubleConverter))
,SdM(uSdM.m_sec,uSdM.m_sec),Range("[0;20]"),FilterColor(true)]
public double V{set{setVarRange("V",value);}get{return getVarD("V");}}
/// <summary>
/// Stored in cm: veridr multiplies the section depth by 100 and every reader divides by 100.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("hmax"),Description("Tirante idrico alla Qmax"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.cm,uSdM.inch)]public double h{set{setVarRange("h",value);}get{return getVarD("h");}}
/// <summary>
/// Percent fill, h over section height: 15 cm in a 0.3 m section gives 50.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Grado di riempimento"),Description("Grado di riempimento [%]"),
TypeConverter(typeof(edsLibraryDoubleConverter))]public double Gr{get{return getVarD("Gr");}}
/// <summary>
/// Read-only stored fill percentage for the foul-flow check.
/// </summary>
[Category(catVerIdrQnere),Position(-1,-1),DisplayName("Grado di riempimento"),Description("Grado di riempimento [%]")
,TypeConverter(typeof(edsLibraryDoubleConverter))]public double GrNere{get{return getVarD("GrNere");}}
/// <summary>
/// "meteor", "reflux" and "dep" models always report Colebrook-White; others report the
/// "CalcoloReteFognatura.Formula" parameter as text.
/// </summary>
[Category("V) Verifica"),Position(-1,-1),DisplayName("Formula"),Description("Formula utilizzata")]
public string Formula{get{string f="";if(getExt().Equals("meteor")||getExt().Equals("reflux")||getExt().Equals("dep"))
f="Colebrook-White";else
f=csiParser.resolve(component,"CalcoloReteFognatura.Formula");return f;}}
/// <summary>
/// The roughness parameter is chosen by formula name: Kgs, Kms, Kcb, Kck or Kcw. "meteor", "reflux"
/// and "dep" always take Kcw. An unmatched name or missing typology gives 0, which getCheck reports
/// in chart mode and createSez replaces with 70.
/// </summary>
[Category("V) Verifica"),Position(-1,-1),DisplayName("Scabrezza"),Description("Coeff. di scabrezza. E' possibile modificare il valore dai parametri della tipologia")]
public double K{get{csiTipologia t=getTipologia();string frm=Formula;if(getExt()=="meteor"||getExt()=="reflux"||getExt()=="dep")frm="Colebook-White";if(t!=null)
{if(frm.Equals("Gauckler-Strickler"))return setVarD("K",t.getParameter("Kgs"));
else if(frm.Equals("Manning-Strickler"))return setVarD("K",t.getParameter("Kms"));
else if(frm.Equals("Chezy-Bazin"))return setVarD("K",t.getParameter("Kcb"));
else if(frm.Equals("Chezy-Kutter"))return setVarD("K",t.getParameter("Kck"));
else if(frm.Equals("Colebook-White"))return setVarD("K",t.getParameter("Kcw"));
else return 0;}else return 0;}}
/// <summary>
/// Full-section capacity in mc/s from veridr, stored again by getVerificaIdraulica.
/// </summary>
[Category("V) Verifica"),Position(-1,-1),DisplayName("Qmax"),Description("Capacità idraulica massima"),TypeConverter(typeof(edsLibraryDoubleConverter))
,SdM(uSdM.mc_sec,uSdM.mc_sec),FilterColor(true),Decimal(4)]public double Qmax{get{return getVarD("Qmax");}}
/// <summary>
/// veridr stores the section's total height here (sez.getHTot()); hidden from the grid.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Ht"),Description("Carico totale"),TypeConverter(typeof(edsLibraryDoubleConverter))
,SdM(uSdM.m,uSdM.ft),Browsable(false)]public double Ht{get{return getVarD("Ht");}}
/// <summary>
/// Hidden geometry value veridr computes at the uniform-flow depth h/100.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Corda"),Description("Corda"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.m,uSdM.ft),Browsable(false)]public double Corda{get{return getVarD("Corda");}}
/// <summary>
/// Wetted perimeter at depth h/100, stored by veridr and hidden from the grid.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Chi"),Description("Perimetro bagnato"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.m,uSdM.ft),Browsable(false)]public double Chi{get{return getVarD("Chi");}}
/// <summary>
/// Wetted area at depth h/100, stored by veridr.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Sigma"),Description("Superficie bagnata"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.m,uSdM.ft),Browsable(false)]public double Sigma{get{return getVarD("Sigma");}}
/// <summary>
/// Hydraulic radius at depth h/100, stored by veridr.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Ri"),Description("Raggio idraulico"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.m,uSdM.ft),Browsable(false)]public double Ri{get{return getVarD("Ri");}}
/// <summary>
/// Critical depth in metres for Qo, unlike h in cm; tooltips and the current-profile message show
/// it as is.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("hc"),Description("Tirante critico"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.m,uSdM.ft)]public double hc{get{return getVarD("hc");}}
/// <summary>
/// Hidden value veridr computes at depth h/100.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Vc"),Description("Velocità critica"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.m,uSdM.ft),Browsable(false)]public double Vc{get{return getVarD("Vc");}}
/// <summary>
/// Froude number from the uniform-flow depth and pendenza_calc as a fraction.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Froude"),Description("Numero di Froude"),TypeConverter(typeof(edsLibraryDoubleConverter))
,FilterColor(true)]public double Froude{get{return getVarD("Froude");}}
/// <summary>
/// Text classification returned by the section for Qo and the slope, stored by veridr.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Alveo"),Description("Tipo di alveo")]
public string Alveo{get{return getVarS("Alveo");}}
/// <summary>
/// Hidden value veridr stores from the section at depth h/100.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Zita"),Description("Zita"),TypeConverter(typeof(edsLibraryDoubleConverter))
,Browsable(false),SdM(uSdM.m,uSdM.ft)]public double Zita{get{return getVarD("Zita");}}
/// <summary>
/// Hidden value veridr stores from the section at depth h/100.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Qc"),Description("Portata di stato critico"),TypeConverter(typeof(
edsLibraryDoubleConverter)),Browsable(false),SdM(uSdM.mc_sec,uSdM.mc_sec)]
public double Qc{get{return getVarD("Qc");}}
/// <summary>
/// Minutes; getHideProperties hides it unless the EI task mode uses the "Invaso-K" method.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Costante K di invaso"),Description("Constante di invaso K"),
TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.min,uSdM.min),FilterColor(true)]public double Kinvaso{set{setVar("Kinvaso",value);}
get{return getVarD("Kinvaso");}}
/// <summary>
/// Read-only stored value in l/s/ha.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Coeff.udometrico"),Description("Coefficiente udometrico [l/s/ha]"),
TypeConverter(typeof(edsLibraryDoubleConverter))]public double u{get{return getVarD("u");}}
/// <summary>
/// Read-only stored value in minutes.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Tempo di corrivazione"),Description("Tempo di corrivazione"),
TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.min,uSdM.min)]public double tc{get{return getVarD("tc");}}
/// <summary>
/// Read-only and hidden from the grid.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),Description("Intensità di pioggia"),TypeConverter(typeof(edsLibraryDoubleConverter))
,Browsable(false)]public double intensità{get{return getVarD("intensità");}}
/// <summary>
/// Extended property in hectares, read from the stored row.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Area colante totale"),Description("Area colante totale"),TypeConverter(typeof(
edsLibraryDoubleConverter)),SdM(uSdM.ha,uSdM.ha),Extended(true)]public double SumAc{get{return getVarD("SumAc");}}
/// <summary>
/// Extended read-only average, read from the stored row.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Coefficiente Phi medio globale"),Description("Phi medio"),
TypeConverter(typeof(edsLibraryDoubleConverter)),Extended(true)]public double AvgPhi{get{return getVarD("AvgPhi");}}
/// <summary>
/// Extended read-only volume in mc.
/// </summary>
[Category(catVerIdrQmax),Position(-1,-1),DisplayName("Volume proprio totale"),Description("Volume proprio della rete"),
TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.mc,uSdM.mc),Extended(true)]public double Wo{get{return getVarD("Wo");}}
/// <summary>
/// Stored in cm like h.
/// </summary>
[Category(catVerIdrQnere),Position(-1,-1),DisplayName("hmin"),Description("Tirante idrico per la Qnera")
,TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.cm,uSdM.inch)]public double hmin{get{return getVarD("hmin");}}
/// <summary>
/// Stored in cm like h.
/// </summary>
[Category(catVerIdrQnereP),Position(-1,-1),DisplayName("h"),Description("Tirante idrico per la Qnera di punta"),
TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.cm,uSdM.inch)]public double hnp{get{return getVarD("hnp");}}
/// <summary>
/// Read-only stored velocity in m/s.
/// </summary>
[Category(catVerIdrQnereP),Position(-1,-1),DisplayName("Vnera di punta"),Description("Velocità per Qnera di punta")
,TypeConverter(typeof(edsLibraryDoubleConverter)),SdM(uSdM.m_sec,uSdM.m_sec)]public double Vnp{get{return getVarD("Vnp");}}
/// <summary>
/// Simulation results are hidden unless the simulation environment is active.
/// </summary>
[Category("S.2) Risultati Simulazione"),DisplayName("Portata"),Description("Portata della simulazione"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.mc_sec,uSdM.mc_sec)]public double flow{get{return getVarD("flow");}}
/// <summary>
/// Read-only simulation value; getSimulData keeps its maximum in velocity_max.
/// </summary>
[Category("S.2) Risultati Simulazione"),DisplayName("Velocità"),Description("Velocità della simulazione"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.m_sec,uSdM.m_sec)]public double velocity{get{return getVarD("velocity");}}
/// <summary>
/// Simulation depth in metres, unlike h in cm.
/// </summary>
[Category("S.2) Risultati Simulazione"),DisplayName("Profondità"),Description("Profondità della simulazione"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.m,uSdM.m)]public double depth{get{return getVarD("depth");}}
/// <summary>
/// Read-only simulation value in mc.
/// </summary>
[Category("S.2) Risultati Simulazione"),DisplayName("Volume"),Description("Volume della simulazione"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.mc,uSdM.mc)]public double volume{get{return getVarD("volume");}}
/// <summary>
/// Read-only simulation value in mc.
/// </summary>
[Category("S.2) Risultati Simulazione"),DisplayName("Capacità"),Description("Capacità della simulazione"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.mc,uSdM.mc)]public double capacity{get{return getVarD("capacity");}}
/// <summary>
/// Largest "flow" record found by getSimulData, 0 when there are none.
/// </summary>
[Category("S.3) Bilancio Simulazione"),DisplayName("Portata max"),Description("Portata massima della simulazione"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.mc_sec,uSdM.mc_sec)]public double flow_max{get{return getVarD("flow_max");}}
/// <summary>
/// Largest "velocity" record found by getSimulData.
/// </summary>
[Category("S.3) Bilancio Simulazione"),DisplayName("Velocità max"),Description("Velocità massima della simulazione"),TypeConverter(typeof(edsLibraryDoubleConverter)),
SdM(uSdM.m_sec,uSdM.m_sec)]public double velocity_max{get{return getVarD("velocity_max");}}
/// <summary>
/// For "meteor" and "reflux" the getter recomputes Qmax/Qo on each read: Qmax 0.06 and Qo 0.04 give
/// 1.5, and Qo 0 gives 0 instead of dividing. Other models return the stored value.
/// </summary>
[Category(catVerIdrQmax),Position(1,1),DisplayName("Cs"),Description("Coefficiente di sicurezza"),TypeConverter(typeof(edsLibraryDoubleConverter)),]
public double Cs{get{if(getExt().Equals("meteor")||getExt().Equals("reflux")){double Q1=Qo;if(Q1==0)return setVarD("Cs",0);return setVarD("Cs",Qmax/Q1);}
else return getVarD("Cs");}}
}}
