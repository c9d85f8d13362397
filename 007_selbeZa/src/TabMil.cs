using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;

namespace selbeZa{
    /// <summary>
    /// classe per millesimi
    /// </summary>
    public class TabMil{
        /// <summary>
        /// Rooms and outdoor areas point to their unit by its 1-based position in unita, so units
        /// must be added before them. Removing or reordering units shifts those positions.
        /// </summary>
        public List<ctab>tabs;
        public List<cunita>unita;
        public List<cvano>vani;
        public List<carea_esterna>aree;
        /// <summary>
        /// calc fills these with per-table copies: vaniM holds rooms and areas stamped with the
        /// table name in tab, and unitaM holds units. calc only appends, so a second run keeps the
        /// first run's entries, and getVanoM returns those first.
        /// </summary>
        public List<cvano>vaniM;
        public List<cunita>unitaM;

        public TabMil(){
            tabs=new List<ctab>();
		    unita=new List<cunita>();
            vani=new List<cvano>();
            aree=new List<carea_esterna>();
            vaniM=new List<cvano>();
            unitaM=new List<cunita>();
        }

        /*------------------------------------------
        public:void addTabellaProprietà(String name,bool cUnità,bool cVano)
        scopo:aggiunta di una tabella millesimale di proprietà
        parametri:
            name->nome tabella
            cUnità->true considero il coefficiente delle unità
            cVano->true considero il coefficiente dei vani
        --------------------------------------------*/
        public void addTabellaProprietà(String name,bool cUnità,bool cVano){
            ctab t=new ctab(name);
            t.setProp(cUnità,cVano);
            tabs.Add(t);
        }

        /*------------------------------------------
        public:void addTabellaCondizionamento(String name,double percRad,double percVol,double percImpianto,double percSupInterna)
        scopo:aggiunta di una tabella millesimale
        parametri:
            name->nome tabella
            percRad->percentuale della superficie radiante
            percVol->percentuale del volume
            percImpianto->percentuale uso dell' impianto
            percSupInterna->percentuale della superficie interna
        --------------------------------------------*/
        public void addTabellaCondizionamento(String name,double percRad,double percVol,double percImpianto,double percSupInterna){
            ctab t=new ctab(name);
            t.setCond(percRad,percVol,percImpianto,percSupInterna);
            tabs.Add(t);
        }

        /*------------------------------------------
        public:void addTabellaScalaAscensore(String name,bool cUnità,bool cVano,double percProp,double percHSuolo,String pianoEscluso,double quota)
        scopo:aggiunta di una tabella millesimale per scale e ascensori
        parametri:
            name->nome tabella
            cUnità->true considero il coefficiente delle unità
            cVano->true considero il coefficiente dei vani
            percProp->percentuale sull' unità
            percHSuolo->percentuale dell' altezza dal suolo
            pianoEscluso->piano escluso nel calcolo (pianoterra)
            quota->quota del punto di controllo
        --------------------------------------------*/
        public void addTabellaScalaAscensore(String name,bool cUnità,bool cVano,double percProp,double percHSuolo,String pianoEscluso,double quota){
            ctab t=new ctab(name);
            t.setAsc(cUnità,cVano,percProp,percHSuolo,pianoEscluso,quota);
            tabs.Add(t);
        }

        /*------------------------------------------
        public:void addTabellaCombinata(String name,int tab1,double percTab1,int tab2,double percTab2)
        scopo:aggiunta di una tabella millesimale per somma pesata
        parametri:
            name->nome tabella
            tab1->indice (base 1) della Tabella 1 da sommare
            percTab1->percentuale della tabella 1
            tab2->indice (base 1) della Tabella 2 da sommare
            percTab2->percentuale della tabella 2
        --------------------------------------------*/
        public void addTabellaCombinata(String name,int tab1,double percTab1,int tab2,double percTab2){
            // tab1 and tab2 are 1-based positions in tabs. calc reads their values from vaniM,
            // which holds a table's entries only once that table has been processed, so both
            // source tables must come earlier in the list. A position of 0 or less skips the
            // combination, and one past the end throws.
            ctab t=new ctab(name);
            t.setComb(tab1,percTab1,tab2,percTab2);
            tabs.Add(t);
        }

        /*------------------------------------------
        public:int findUnità(String nome)
        scopo:trova l' indice di una unità dato il nome
        parametri:
            nome->nome dell' unità
        --------------------------------------------*/
        public int findUnità(String nome){
            // Returns the 1-based position that addVano and addAreaEsterna expect, or 0 when no
            // name matches exactly. With duplicate names the first unit wins.
            int i;
            for(i=1;i<=unita.Count;i++){
                if(((cunita)unita[i-1]).name.Equals(nome))
                    return i;
            }
            return 0;
        }

        /*------------------------------------------
        public:int getCountVani(int ui)
        scopo:trova il numero dei vani di una unità dato l' indice
        parametri:
            ui->indice dell' unità a cui appartengono i vani
        --------------------------------------------*/
        public int getCountVani(int ui){
            int c=0;
            foreach(cvano v in vani)if(v.unita==ui)c++;
            return c;
        }

        /*------------------------------------------
        public:int addUnità(String name,double coeff,String tabelle, double quota_pc,String piano,double dist_impianto)
        scopo:aggiunta di una unità definendo solo le informazioni necessarie al calcolo dei millesimi
        parametri:
            name->nome dell' unità
            coeff->percentuale di attribuzione
            tabelle->lista delle tabelle collegate
            quota_pc->punto centrale dell' unità
            piano->il piano a cui appartiene l' unità
            dist_impianto->dal punto più distante (per il riscaldamento)
        --------------------------------------------*/
        public int addUnità(String name,double coeff,String tabelle,double quota_pc,String piano,double dist_impianto){
            // The returned count is the new unit's 1-based position, ready to pass as unita to
            // addVano.
            unita.Add(new cunita(name,coeff,tabelle,quota_pc,piano,dist_impianto));
            return unita.Count;
        }

        /*------------------------------------------
        public:void addUnità(String name,double coeff,String tabelle,double SupVirtuale, double SupRadiante, double Volume, double quota_pc,String piano,double dist_impianto,double SupInterna)
        scopo:aggiunta di una unità a partire dai risultati ottenuti da calcolo millesimale
        parametri:
            name->nome dell' unità
            coeff->percentuale di attribuzione
            tabelle->lista delle tabelle collegate
            SupVirtuale->superficie virtuale
            SupRadiante->superficie radiante
            Volume->volume
            quota_pc->punto centrale dell' unità
            piano->il piano a cui appartiene l' unità
            dist_impianto->dal punto più distante (per il riscaldamento)
            SupInterna->superficie interna (per il riscaldamento)
        --------------------------------------------*/
        public void addUnità(String name,double coeff,String tabelle,double SupVirtuale, double SupRadiante, double Volume, double quota_pc,String piano,double dist_impianto,double SupInterna){
            // Stored as an internal unit (bExtern false) with preset totals. calc overwrites them
            // for any property, heating or combined table the unit belongs to.
            cunita u=new cunita(name,coeff,tabelle,quota_pc,piano,dist_impianto);
            u.SupVirtuale=SupVirtuale;
            u.SupRadiante=SupRadiante;
            u.Volume=Volume;
            u.SupInterna=SupInterna;
            unita.Add(new cunita(u));
        }

        /*------------------------------------------
        public:void addVano(String name,String tipo,String uname,int unita,double coeff,double sup,double volume,double supRad,String tabelle,String piano)  
        scopo:aggiunta di un vano come parte della unità
        parametri:
            name->nome del vano
            tipo->tipo del vano
            uname->nome dell' unità a cui appartiene il vano
            unita->indice dell' unità a cui appartiene il vano
            coeff->coefficiente
            sup->superficie del vano
            volume->volume del vano
            supRad->superficie radiante del vano
            tabelle->lista delle tabelle collegate
            piano->piano del vano
        --------------------------------------------*/
        public void addVano(String name,String tipo,String uname,int unita,double coeff,double sup,double volume,double supRad,String tabelle,String piano){//appartenenti ad unità
             // unita must lie between 1 and the unit count, because calc and getMillTotali look
             // the unit up with unita[v.unita-1]. uname is not used for that lookup. tabs is
             // space-separated, and its tokens may carry +/- prefixes to adjust the unit's list
             // (see mergeList).
             vani.Add(new cvano(name,tipo,uname,unita,coeff,sup,volume,supRad,tabelle,piano));
        }

        /*------------------------------------------
        public:void addAreaEsterna(String name,String tipo,String uname,int unita,double coeff,double sup,String tabelle)
        scopo:aggiunta di una area esterna come parte della unità
        parametri:
            name->nome dell' area esterna
            tipo->tipo dell' area esterna
            uname->nome dell' unità a cui appartiene l' area esterna
            unita->indice dell' unità a cui appartiene l' area esterna
            coeff->coefficiente
            sup->superficie dell' area esterna
            tabelle->lista delle tabelle collegate
        --------------------------------------------*/
        public void addAreaEsterna(String name,String tipo,String uname,int unita,double coeff,double sup,String tabelle){//appartenenti ad unità
             aree.Add(new carea_esterna(name,tipo,uname,unita,coeff,sup,tabelle));
        }

        /*++++++++++++++++++++++++++++++++++++++++++++++++++
        ctab
        --------------------------------------------------*/
        public ctab getTab(String tabName){
            // Returns the first table whose name matches exactly, or null when none does.
            // getMillTotali accepts null and then skips the height sums.
            ctab t=null;
            foreach(ctab tab in tabs){
                if(tab.name.Equals(tabName)){
                    return tab;
                }
            }
            return t;
        }

        /*++++++++++++++++++++++++++++++++++++++++++++++++++
        Mill fisici
        --------------------------------------------------*/

        /*------------------------------------------
        public:double[] getMillTotali(String tabName,String uName)
        scopo:ottiene i valori fisici in millesimi delle unità per calcolo
        parametri:
            tabName->nome della tabella a cui appartengono le unità
        Note:
            array dei millesimi
                0->Sup
                1->SupVirtuale
                2->SupVirtuale SOLO UNITa'!
                3->SupVirtuale SOLO VANI!
                4->Volume
                5->SupRad
                6->Millesimi Ascensori
                7->Millesimi Unità
                8->Millesimi Dislivelli
                9->Millesimi Tot dist_impianto
                10->SupInterna (per condizionamento)
        --------------------------------------------*/
        public double[] getMillTotali(String tabName,String uName){
            // Sums over every room, outdoor area and unit that belongs to tabName. uName "" means
            // all units; otherwise only that unit counts. A room or area belongs when its unit's
            // list, merged with its own +/- list, contains tabName as an exact token. Example: a
            // 20 m² room with coeff 0.9 in a unit with coeff 1.1 adds 20 to slot 0, 18 to slot 1,
            // 22 to slot 2 and 19.8 to slot 3.
            List<String> asc=new List<String>();
            ctab tab=getTab(tabName);
            double[] mill=new double[11];
            foreach(cvano v in vani){
                cunita u=unita[v.unita-1];
                if(uName.Equals("")||u.name.Equals(uName)){
                    if(mergeList(u.tabs,v.tabs).Split(' ').Contains(tabName)){
                        mill[0]=mill[0]+v.sup;
                        mill[1]=mill[1]+v.getSupVirtuale();
                        mill[2]=mill[2]+v.sup*u.coeff;
                        mill[3]=mill[3]+v.getSupVirtuale()*u.coeff;
                        mill[4]=mill[4]+v.volume;
                        mill[5]=mill[5]+v.supRad;
                        mill[6]=mill[6]+0;
                        // Slot 7 adds the millesimi currently stored on each room, whichever table
                        // last set them.
                        mill[7]=mill[7]+v.millesimi;
                        // Each unit above the reference height is counted once, tracked by name in
                        // asc, however many rooms it has. Example: with the reference at 3.0, a
                        // unit at 9.0 adds 6.0. Units at or below the reference add nothing.
                        if(tab!=null&&(u.quota_pc>tab.quota_ScalaAscensore)&&(!ExtStrings.existsString(u.name,asc.ToArray()))){
                            mill[8]=mill[8]+Math.Abs(u.quota_pc-tab.quota_ScalaAscensore);
                            asc.Add(u.name);
                        }
                        if(v.isInterno()){
                            mill[10]=mill[10]+v.sup;
                        }
                    }
                }
            }
            foreach(carea_esterna v in aree){
                cunita u=unita[v.unita-1];
                if(uName.Equals("")||u.name.Equals(uName)){
                    if(mergeList(u.tabs,v.tabs).Split(' ').Contains(tabName)){
                        mill[0]=mill[0]+v.sup;
                        mill[1]=mill[1]+v.getSupVirtuale();
                        mill[2]=mill[2]+v.sup*u.coeff;
                        mill[3]=mill[3]+v.getSupVirtuale()*u.coeff;
                        mill[4]=mill[4]+0;
                        mill[5]=mill[5]+0;
                        mill[6]=mill[6]+0;
                        mill[7]=mill[7]+v.millesimi;
                    }
                }
            }
            asc.Clear();
            foreach(cunita u in unita){
                // External units have no rooms, so their preset virtual surface, volume and
                // radiant surface are added directly. Their height goes to slot 6, not slot 8.
                if(u.bExtern){//unità esterna
                    if(uName.Equals("")||u.name.Equals(uName)){
                        if(u.tabs.Split(' ').Contains(tabName)){
                            mill[0]=mill[0]+0;
                            mill[1]=mill[1]+u.SupVirtuale;
                            mill[2]=mill[2]+0;
                            mill[3]=mill[3]+0;
                            mill[4]=mill[4]+u.Volume;
                            mill[5]=mill[5]+u.SupRadiante;
                            if(tab!=null&&(u.quota_pc>tab.quota_ScalaAscensore)&&(!ExtStrings.existsString(u.name,asc.ToArray()))){
                                mill[6]=mill[6]+Math.Abs(u.quota_pc-tab.quota_ScalaAscensore);
                                asc.Add(u.name);
                            }
                            mill[7]=mill[7]+u.millesimi;
                            mill[9]=mill[9]+u.dist_impianto;
                        }
                    }
                }
            }
            foreach(cunita u in unita){
                if(uName.Equals("")||u.name.Equals(uName)){
                    if(u.tabs.Split(' ').Contains(tabName)){
                        mill[9]=mill[9]+u.dist_impianto;
                    }
                }
            }
            return mill;
        }

        /*------------------------------------------
        public:double getMillSup(double[] millTotali)
        scopo:legge il valore in millesimi di superficie
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillSup(double[] millTotali){
            return millTotali[0];
        }

        /*------------------------------------------
        public:double getMillSupVirtuale(double[] millTotali)
        scopo:legge il valore in millesimi di superficie virtuale
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillSupVirtuale(double[] millTotali){
            return millTotali[1];
        }

        /*------------------------------------------
        public:double getMillSupVirtualeUnita(double[] millTotali)
        scopo:legge il valore in millesimi di superficie virtuale SOLO delle unità
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillSupVirtualeUnita(double[] millTotali){
            return millTotali[2];
        }

        /*------------------------------------------
        public:double getMillSupVirtualeVani(double[] millTotali)
        scopo:legge il valore in millesimi di superficie virtuale SOLO dei vani
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillSupVirtualeVani(double[] millTotali){
            return millTotali[3];
        }

        /*------------------------------------------
        public:double getMillVolumi(double[] millTotali)
        scopo:legge il valore in millesimi dei volumi
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillVolumi(double[] millTotali){
            return millTotali[4];
        }

        /*------------------------------------------
        public:double getMillSupRad(double[] millTotali)
        scopo:legge il valore in millesimi delle superfici radianti
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillSupRad(double[] millTotali){
            return millTotali[5];
        }

        /*------------------------------------------
        public:double getMillCond(double[] millTotali)
        scopo:legge il valore in millesimi della tabella combinata (condominio)
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillCond(double[] millTotali){
            return millTotali[2];
        }

        /*------------------------------------------
        public:double getMillScala(double[] millTotali)
        scopo:legge il valore in millesimi della tabella scala
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillScala(double[] millTotali){
            return millTotali[6];
        }

        /*------------------------------------------
        public:double getMillAsc(double[] millTotali)
        scopo:legge il valore in millesimi ascensore
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillAsc(double[] millTotali){
            return millTotali[6];
        }

        /*------------------------------------------
        public:double getMillPropUV(double[] millTotali)
        scopo:legge il valore in millesimi di proprietà
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillPropUV(double[] millTotali){
            // Each property branch in calc divides by the slot that sums its own numerator: both
            // coefficients use slot 3, the unit coefficient alone uses slot 2, and the room
            // coefficient alone uses slot 1. Example: two rooms contributing 30 and 70 get 300 and
            // 700.
            return millTotali[3];
        }

        /*------------------------------------------
        public:double getMillPropV(double[] millTotali)
        scopo:legge il valore in millesimi di proprietà
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillPropV(double[] millTotali){
            return millTotali[1];
        }

        /*------------------------------------------
        public:double getMillPropU(double[] millTotali)
        scopo:legge il valore in millesimi di proprietà
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillPropU(double[] millTotali){
            return millTotali[2];
        }

        /*------------------------------------------
        public:double getMillVano(double[] millTotali)
        scopo:legge il valore in millesimi dei vani
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillVano(double[] millTotali){
            return millTotali[7];
        }

        /*------------------------------------------
        public:double getMillQuota_pc(double[] millTotali)
        scopo:legge il valore in millesimi del dislivello dal p riferimento
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillQuota_pc(double[] millTotali){
            return millTotali[8];
        }

        /*------------------------------------------
        public:double getMillDistImpianto(double[] millTotali)
        scopo:legge il valore in millesimi dalla caldaia
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillDistImpianto(double[] millTotali){
            return millTotali[9];
        }

        /*------------------------------------------
        public:double getMillSupInterna(double[] millTotali)
        scopo:legge il valore in millesimi superficie interna
        parametri:
            millTotali->array dei millesimi
        --------------------------------------------*/
        public double getMillSupInterna(double[] millTotali) { 
            return millTotali[10]; 
        }


        /*------------------------------------------
        unità e vani separati
        --------------------------------------------*/
        public cvano getVanoM(String nome,String tab){
            // Linear search on room name plus table name, returning the first match or null. Rooms
            // and outdoor areas share this list and match by name only, so names must be unique
            // across all units for combined tables to pick the right entry.
            foreach(cvano v in vaniM){
                if(v.name.Equals(nome)&&v.tab.Equals(tab))
                    return v;
            }
            return null;
        }

        /*------------------------------------------
        public:void calc()
        scopo:calcolo dei millesimi 
        --------------------------------------------*/
        public void calc(){
            // Tables run in list order. Within a table, rooms come first, then outdoor areas, then
            // units. Units come last because their millesimi are read back as the sum of the
            // values just set on their rooms and areas.
            int i;
            double Somma;
            for(i=1;i<=tabs.Count;i++){
                ctab tab=tabs[i-1];
                // Computed before the rooms receive this table's values, so slot 7 here still
                // reflects an earlier table. The room step uses only the surface, volume, radiant,
                // distance and interior slots.
                double[] millTotali=getMillTotali(tab.name,"");
                Log.add("-TABELLA: "+tab.name+" millSup="+millTotali[0].ToString("0.##")+" millQuota_pc="+millTotali[8].ToString("0.##"));
                Log.add(" -CALCOLO MILLESIMI VANI n°"+vani.Count.ToString());
                // Lift tables (tipo 2) skip this step, so rooms keep the millesimi of the last
                // table processed before them, and the lift unit step builds on those.
                if(tab.tipo!=2){//Solo per proprietà,ascensore o condominio
                    int j;                    
                    //1-calcolo dei millesimi dei vani
                    for(j=1;j<=vani.Count;j++){
                        cvano v=vani[j-1];
                        cunita u=(cunita)unita[v.unita-1];
                        Log.add("Vano: "+v.name+" unità: "+u.name);
                        if((!u.tabs.Equals(""))||(!v.tabs.Equals(""))){
                            if(mergeList(u.tabs,v.tabs).Split(' ').Contains(tab.name)){
                                if(tab.tipo==0){//Proprietà
                                    if(tab.coeffUnità&&tab.coeffVano){
                                        // A zero total gives NaN or infinity rather than an
                                        // exception. If neither flag is set, the room keeps its
                                        // previous millesimi.
                                        v.millesimi=v.getSupVirtuale()*u.coeff/getMillPropUV(millTotali)*1000;
                                    }else if(tab.coeffUnità){
                                        v.millesimi=v.sup*u.coeff/getMillPropU(millTotali)*1000;
                                    }else if(tab.coeffVano){
                                        v.millesimi=v.getSupVirtuale()/getMillPropV(millTotali)*1000;
                                    }
                                    Log.add("  millesimi="+v.millesimi.ToString("0.##"));
                                }else if(tab.tipo==1){//Condizionamento
                                    double m1=getMillVolumi(millTotali);
                                    double m2=getMillSupRad(millTotali);
                                    double m3=getMillDistImpianto(millTotali);
                                    double m4=getMillSupInterna(millTotali);
                                    v.millesimi=0;
                                    // Adds up to four weighted shares, with the table's
                                    // percentages as weights. A zero total drops its term instead
                                    // of dividing by it. Example: weight 50 and a room volume of
                                    // 60 out of 300 add 100. The distance term uses the whole
                                    // unit's dist_impianto, so every room of that unit receives
                                    // it.
                                    if(m1!=0) v.millesimi=v.millesimi+tabs[i-1].percVolume/100*v.volume/m1*1000;
                                    if(m2!=0) v.millesimi=v.millesimi+tabs[i-1].percSupRad/100*v.supRad/m2*1000;
                                    if(m3!=0) v.millesimi=v.millesimi+tabs[i-1].percDistImpianto/100*u.dist_impianto/m3*1000;
                                    if(m4!=0 && v.isInterno()) v.millesimi=v.millesimi+tabs[i-1].percSupInterna/100*v.sup/m4*1000;
                                    Log.add("  millesimiVolumi="+m1.ToString("0.##"));
                                    Log.add("  millesimiSupRadiante="+m2.ToString("0.##"));
                                    Log.add("  millesimiDistImpianto="+m3.ToString("0.##"));
                                    Log.add("  millesimiSupInterna="+m4.ToString("0.##"));
                                    Log.add("  millesimi="+v.millesimi.ToString("0.##"));
                                }else if((tab.tipo!=2)&&(tab.tipo==3)&&(tab.tab1>0)&&(tab.tab2>0)){//Combinata(es:condominio)
                                    //Ottengo i millesimi fisici relativi alle due tabelle
                                    cvano vM1=getVanoM(v.name,tabs[tab.tab1-1].name);
                                    cvano vM2=getVanoM(v.name,tabs[tab.tab2-1].name);
                                    v.millesimi=0;
                                    if(!Object.Equals(vM1,null))
                                        v.millesimi=v.millesimi+tabs[i-1].percTab1/100*vM1.millesimi;
                                    if(!Object.Equals(vM2,null))
                                        v.millesimi=v.millesimi+tabs[i-1].percTab2/100*vM2.millesimi;
                                }
                                // The room object is reused for every table and its millesimi
                                // overwritten, so the per-table value survives only in this copy.
                                v.tab=tab.name;
                                vaniM.Add(new cvano(v));
                            }else{
                                Log.add("Vano escluso perchè non incluso nella tabella");
                            }
                        }
                    }
                }
                Log.add(" -CALCOLO MILLESIMI AREE n°"+aree.Count.ToString());
                //1-calcolo dei millesimi delle aree esterne
                for(int j=1;j<=aree.Count;j++){                        
                    carea_esterna a=aree[j-1];
                    cunita u=(cunita)unita[a.unita-1];
                    if((!u.tabs.Equals(""))||(!a.tabs.Equals(""))){
                        if(mergeList(u.tabs,a.tabs).Split(' ').Contains(tab.name)){
                            if(tab.tipo==0){//Proprietà
                                if(tab.coeffUnità&&tab.coeffVano){
                                    a.millesimi=a.getSupVirtuale()*u.coeff/getMillPropUV(millTotali)*1000;
                                }else if(tab.coeffUnità){
                                    a.millesimi=a.sup*u.coeff/getMillPropU(millTotali)*1000;
                                }else if(tab.coeffVano){
                                    a.millesimi=a.getSupVirtuale()/getMillPropV(millTotali)*1000;
                                }
                            }else if((tab.tipo!=2)&&(tab.tipo==3)&&(tab.tab1>0)&&(tab.tab2>0)){//Combinata(es:condominio)
                                //Ottengo i millesimi fisici relativi alle due tabelle
                                cvano aM1=getVanoM(a.name,tabs[tab.tab1-1].name);
                                cvano aM2=getVanoM(a.name,tabs[tab.tab2-1].name);
                                a.millesimi=0;
                                if(!Object.Equals(aM1,null))
                                    a.millesimi=a.millesimi+tabs[i-1].percTab1/100*aM1.millesimi;
                                if(!Object.Equals(aM2,null))
                                    a.millesimi=a.millesimi+tabs[i-1].percTab2/100*aM2.millesimi;
                            }
                            a.tab=tab.name;
                            // Areas are stored as cvano so getVanoM can find them. The copy has
                            // zero volume and radiant surface and no piano.
                            vaniM.Add(new cvano(a));
                        }
                    }
                }
                Log.add(" -CALCOLO MILLESIMI UNITA' n°"+unita.Count.ToString());
                // Somma is only logged. It sums units of property, heating and combined tables;
                // lift and external units are not added.
                Somma=0;
                for(int j=1;j<=unita.Count;j++){//calcolo dei millesimi delle unità
                    cunita u=(cunita)unita[j-1];
                    // Membership comes from the unit's own list only. A room added to a table with
                    // "+" does not bring its unit in.
                    if((!u.tabs.Equals(""))&&(u.tabs.Split(' ').Contains(tab.name))){
                        u.tab=tab.name;
                        if(!u.bExtern){
                            // Totals are restricted to this unit, so slot 7 is the sum of its
                            // rooms' and areas' millesimi for this table. SupVirtuale is read from
                            // slot 3.
                            double[] millUnite=getMillTotali(tab.name,u.name);
                            if(tab.tipo==0){//Proprietà
                                u.SupVirtuale=getMillSupVirtualeVani(millUnite);
                                u.SupRadiante=getMillSupRad(millUnite);
                                u.Volume=getMillVolumi(millUnite);
                                u.dist_impianto=getMillDistImpianto(millUnite);
                                u.millesimi=getMillVano(millUnite);
                                u.SupInterna=getMillSupInterna(millUnite);
                                Somma=Somma+u.millesimi;
                            }else if(tab.tipo==1){//Condizionamento
                                u.SupInterna=getMillSupInterna(millUnite);
                                u.SupVirtuale=getMillSupVirtualeVani(millUnite);
                                u.SupRadiante=getMillSupRad(millUnite);
                                u.Volume=getMillVolumi(millUnite);
                                u.dist_impianto=getMillDistImpianto(millUnite);
                                u.millesimi=getMillVano(millUnite);
                                Somma=Somma+u.millesimi;
                            }else if(tab.tipo==2){//Ascensore
                                // Example: percProp 50 and percHSuolo 50, with room millesimi 100
                                // out of 1000 and height 6 out of 18, give 50 + 166.67 = 216.67.
                                // The height total counts only units above the reference. Units on
                                // pianoEscluso keep their previous millesimi.
                                if(!u.piano.Equals(tab.pianoEscluso)){
                                    u.millesimi= tab.percProp/100*getMillVano(millUnite)/getMillVano(millTotali)*1000 
                                        + tab.percHSuolo/100*Math.Abs(u.quota_pc-tab.quota_ScalaAscensore)/getMillQuota_pc(millTotali)*1000;
                                }
                            }else if(tab.tipo==3){//Combinata(es:condominio)
                                u.SupVirtuale=getMillSupVirtualeVani(millUnite);
                                u.SupRadiante=getMillSupRad(millUnite);
                                u.Volume=getMillVolumi(millUnite);
                                u.dist_impianto=getMillDistImpianto(millUnite);
                                u.millesimi=getMillVano(millUnite);
                                Somma=Somma+u.millesimi;
                            }
                        }else{//unità ESTERNE
                            // millTotali is replaced here, so units processed later in this table
                            // divide by the recomputed totals, whose slot 7 now holds this table's
                            // room values. The share is the unit's virtual surface over all
                            // virtual surface in the table.
                            millTotali=getMillTotali(tab.name,"");
                            u.millesimi=u.SupVirtuale/getMillSupVirtuale(millTotali)*1000;
                        }
                        // One snapshot per unit and table, since u itself is overwritten by the
                        // next table.
                        unitaM.Add(new cunita(u));
                    }
                }
                Log.add("  -millesimi totali unità="+Somma.ToString("0.##"));
            }
        }


        /*------------------------------------------
        liste
        --------------------------------------------*/
        public static String mergeList(String list1,String list2){//mischia le due liste con simbolo + - in testa ( - esclude, + aggiunge)
            // Keeps list1 entries not cancelled by a "-name" in list2, then appends list2 "+name"
            // entries not already in list1. Unprefixed list2 entries are ignored. Example: "A B C"
            // with "-B +D" gives "A C D", and "A" with "-A +A" gives "". Null arguments throw on
            // Split.
            String merge="";
            String[] l1=list1.Split(' ');
            String[] l2=list2.Split(' ');
            if(list1.Length>0){
                for(int i=1;i<=l1.Length;i++){
                    if(!l2.Contains("-"+l1[i-1])){
                        if(!merge.Equals("")) 
                            merge=merge+" ";
                        merge=merge+l1[i-1];
                    }
                }
            }
            if(list2.Length>0){
                for(int i=1;i<=l2.Length;i++){
                    if(!Object.Equals(l2[i-1],null)&&(!l2[i-1].Equals(""))){
                        if(l2[i-1][0]=='+'){
                            String tabName=l2[i-1].Substring(1);
                            if(!l1.Contains(tabName)){
                                if(!merge.Equals("")) 
                                    merge=merge+" ";
                                merge=merge+tabName;
                            }
                        }
                    }
                }
            }
            return merge;
        }

        /*-----------------------------------
        classi di appoggio per calcoli
        -------------------------------------*/
        public class ctab{
            /// <summary>
            /// Only the fields of the chosen tipo are set by the matching set method; the rest stay
            /// 0, false or null. quota_ScalaAscensore is set only by setAsc, so other tables
            /// measure heights from 0.
            /// </summary>
            public String name;
            public int tipo;//0-proprieta,1-condizionamento,2-ascensore,3-combinata (tutte le tabelle sono ricavate da queste)
            public bool coeffUnità;
            public bool coeffVano;
            public double percSupInterna;
            public double percSupRad;
            public double percVolume;
            public double percDistImpianto;
            public double percProp;
            public double percHSuolo;
            public String pianoEscluso;
            public int tab1;
            public double percTab1;
            public int tab2;
            public double percTab2;
            public double quota_ScalaAscensore;

            public ctab(String name){
                this.name=name;
            }

            public void setProp(bool coeffUnità,bool coeffVano){
                tipo=0;
                this.coeffUnità=coeffUnità;
                this.coeffVano=coeffVano;
            }

            public void setCond(double percSupRad,double percVolume,double percDistImpianto,double percSupInterna){
                tipo=1;
                this.percSupRad=percSupRad;
                this.percVolume=percVolume;
                this.percDistImpianto=percDistImpianto;
                this.percSupInterna=percSupInterna;
            }

            public void setAsc(bool coeffUnità,bool coeffVano,double percProp,double percHSuolo,String pianoEscluso, double quota){
                tipo=2;
                this.coeffUnità=coeffUnità;
                this.coeffVano=coeffVano;
                this.percProp=percProp;
                this.percHSuolo=percHSuolo;
                this.pianoEscluso=pianoEscluso;
                this.quota_ScalaAscensore=quota;
            }

            public void setComb(int tab1,double percTab1,int tab2,double percTab2){
                tipo=3;
                this.tab1=tab1;
                this.percTab1=percTab1;
                this.tab2=tab2;
                this.percTab2=percTab2;
            }
        }
        
        /// <summary>
        /// The two-argument constructor makes an external unit with coefficient 1, no rooms and
        /// caller-set totals. The six-argument one makes an internal unit. The copy constructor
        /// copies every field and is used for snapshots.
        /// </summary>
        public class cunita{
            public String name;
            public double coeff;
            public String tabs;
            public double SupInterna;//interna se non a contatto con l' esterno 
            public double SupVirtuale;
            public double SupRadiante;
            public double Volume;
            public double quota_pc;
            public double millesimi;
            public String tab;
            public bool bExtern;
            public String piano="";
            public double dist_impianto;

            public cunita(String name,String tabs){
                this.name=name;
                this.tabs=tabs;
                this.coeff=1;
                bExtern=true;
            }

            public cunita(String name,double coeff,String tabs,double quota_pc,String piano,double dist_impianto){
                this.name=name;
                this.coeff=coeff;
                this.tabs=tabs;
                this.quota_pc=quota_pc;
                bExtern=false;
                this.piano=piano;
                this.dist_impianto=dist_impianto;
            }

            public cunita(cunita unita){
                this.name=unita.name;
                this.coeff=unita.coeff;
                this.tabs=unita.tabs;
                this.SupVirtuale=unita.SupVirtuale;
                this.SupRadiante=unita.SupRadiante;
                this.Volume=unita.Volume;
                this.quota_pc=unita.quota_pc;
                this.millesimi=unita.millesimi;
                this.tab=unita.tab;
                this.bExtern=unita.bExtern;
                this.piano=unita.piano;
                this.dist_impianto=unita.dist_impianto;
                this.SupInterna=unita.SupInterna;
            }
        }

        public class cvano{
            public String name;
            public String tipo;
            public String uname;
            public int unita;
            public double coeff;
            public double sup;
            public double volume;
            public double supRad;
            public String tabs;
            public double millesimi;
            public String tab;
            public String piano;
            public cvano(String name,String tipo,String uname,int unita,double coeff,double sup,double volume,double supRad,String tabs,String piano){
                this.name=name;
                this.tipo=tipo;
                this.uname=uname;
                this.unita=unita;
                this.coeff=coeff;
                this.sup=sup;
                this.volume=volume;
                this.supRad=supRad;
                this.tabs=tabs;
                this.piano=piano;
            }

            public cvano(cvano vano){
                this.name=vano.name;
                this.tipo=vano.tipo;
                this.uname=vano.uname;
                this.unita=vano.unita;
                this.coeff=vano.coeff;
                this.sup=vano.sup;
                this.volume=vano.volume;
                this.supRad=vano.supRad;
                this.tabs=vano.tabs;
                this.millesimi=vano.millesimi;
                this.tab=vano.tab;
                this.piano=vano.piano;
            }

            public cvano(carea_esterna area) {
                this.name = area.name;
                this.tipo = area.tipo;
                this.uname = area.uname;
                this.unita = area.unita;
                this.coeff = area.coeff;
                this.sup = area.sup;
                this.tabs = area.tabs;
                this.millesimi = area.millesimi;
                this.tab = area.tab;
            }

            public double getSupVirtuale(){
                return coeff*sup;
            }

            /// <summary>
            /// Exact, case-sensitive comparison. Every other tipo, outdoor ones included, counts as
            /// interior, and a null tipo throws.
            /// </summary>
            public bool isInterno(){
                return !tipo.Equals("Balcone");
            }
        }

        public class carea_esterna{
            public String name;
            public String tipo;
            public String uname;
            public int unita;
            public double coeff;
            public double sup;
            public String tabs;
            public double millesimi;
            public String tab;
            

            public carea_esterna(String name, String tipo,String uname,int unita,double coeff,double sup,String tabs){
                this.name=name;
                this.tipo=tipo;
                this.uname=uname;
                this.unita=unita;
                this.coeff=coeff;
                this.sup=sup;
                this.tabs=tabs;
            }

            public carea_esterna(carea_esterna area) {
                this.name=area.name;
                this.tipo=area.tipo;
                this.uname=area.uname;
                this.unita=area.unita;
                this.coeff=area.coeff;
                this.sup=area.sup;
                this.tabs=area.tabs;
                this.millesimi=area.millesimi;
                this.tab=area.tab;
            }

            public double getSupVirtuale(){
                return coeff*sup;
            }

        }
    }
}
