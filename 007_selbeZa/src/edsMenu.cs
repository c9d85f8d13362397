using System;
using System.Windows.Forms;

namespace selbeZa
{
    /// <summary>
    /// Holds every menu tree of the application as a named root. The constructor assigns nothing,
    /// so each field is null until its caller builds and sets it, and any code reading a field has
    /// to allow for that.
    /// </summary>
    public class edsMenu
    {
        /// <summary>
        /// Men principale
        /// </summary>
        public csiMenu mnuMain;
        public csiMenu mnuMainArchivi;
        public csiMenu mnuMainView;
        public csiMenu mnuMainService;
        public csiMenu mnuMainHelp;
        /// <summary>
        /// Men main per la barra principale
        /// </summary>
        public csiMenu mainBarra;
        /// <summary>
        /// Men main per la barra risorse
        /// </summary>
        public csiMenu resourceBarra;
        /// <summary>
        /// Men studi
        /// </summary>
        public csiMenu mnuStudioTools;
        /// <summary>
        /// Men studi-aiuti
        /// </summary>
        public csiMenu mnuStudioToolsHelp;
        /// <summary>
        /// Men studi-comandi
        /// </summary>
        public csiMenu mnuStudioToolsApp;
        /// <summary>
        /// Men structural
        /// </summary>
        public csiMenu mnuStruCalc;
        /// <summary>
        /// Men structural-aiuti
        /// </summary>
        public csiMenu mnuStruCalcHelp;
        /// <summary>
        /// Men structural-comandi
        /// </summary>
        public csiMenu mnuStruCalcApp;
        /// <summary>
        /// Men hydraulic
        /// </summary>
        public csiMenu mnuHydroCalc;
        /// <summary>
        /// Men hydraulic-aiuti
        /// </summary>
        public csiMenu mnuHydroCalcHelp;
        /// <summary>
        /// Men hydraulic-comandi
        /// </summary>
        public csiMenu mnuHydroCalcApp;
        /// <summary>
        /// Men geotechnical
        /// </summary>
        public csiMenu mnuGeoCalc;
        /// <summary>
        /// Men geotechnical-aiuti
        /// </summary>
        public csiMenu mnuGeoCalcHelp;
        /// <summary>
        /// Men geotechnical-comandi
        /// </summary>
        public csiMenu mnuGeoCalcApp;
        /// <summary>
        /// Men impianti
        /// </summary>
        public csiMenu mnuImpCalc;
        /// <summary>
        /// Men impianti-aiuti
        /// </summary>
        public csiMenu mnuImpCalcHelp;
        /// <summary>
        /// Men impianti-comandi
        /// </summary>
        public csiMenu mnuImpCalcApp;
        /// <summary>
        /// Men topographic
        /// </summary>
        public csiMenu mnuTopoCalc;
        /// <summary>
        /// Men topographic-aiuti
        /// </summary>
        public csiMenu mnuTopoCalcHelp;
        /// <summary>
        /// Men topographic-comandi
        /// </summary>
        public csiMenu mnuTopoCalcApp;

        /// <summary>
        /// Albero di men
        /// </summary>
        public csiMenu mnuTree;
        /// <summary>
        /// men commands relativi all'albero
        /// </summary>
        public csiMenu mnuTreeCmd;
        public csiMenu mnuList;
        public csiMenu mnuListCmd;
        public csiMenu mnuListFilters;

        /// <summary>
        /// Men grafico cad
        /// </summary>
        public csiMenu mnuCadGenerale;
        /// <summary>
        /// Men grafico cad-modifica
        /// </summary>
        public csiMenu mnuCadModifica;
        /// <summary>
        /// Men grafico cad-strumenti
        /// </summary>
        public csiMenu mnuCadStrumenti;
        /// <summary>
        /// Men grafico cad-formato
        /// </summary>
        public csiMenu mnuCadFormato;
        /// <summary>
        /// Men grafico cad-disegna
        /// </summary>
        public csiMenu mnuCadDisegna;
        /// <summary>
        /// Men grafico cad-trasforma
        /// </summary>
        public csiMenu mnuCadTrasforma;
        /// <summary>
        /// Men grafico cad-visualizza
        /// </summary>
        public csiMenu mnuCadVisualizza;
        /// <summary>
        /// Men commands grafico
        /// </summary>
        public csiMenu mnuCadCmd;
        /// <summary>
        /// Men grafico cad-create
        /// </summary>
        public csiMenu mnuCadCreate;
        /// <summary>
        /// Men grafico cad-selezione
        /// </summary>
        public csiMenu mnuCadSelection;
        public csiMenu mnuCadNavigator;
        public csiMenu mnuCadModel;
        public csiMenu mnuCad3D;
        /// <summary>
        /// Men rappresentazione
        /// </summary>
        public csiMenu mnuEdit;
        /// <summary>
        /// Men commands rappresentazione
        /// </summary>
        public csiMenu mnuEditCmd;
        public csiMenu mnuEditNavigator;

        /// <summary>
        /// Men map generale
        /// </summary>
        public csiMenu mnuMapGenerale;
        /// <summary>
        /// Men map model
        /// </summary>
        public csiMenu mnuMapModel;
        /// <summary>
        /// Men commands map
        /// </summary>
        public csiMenu mnuMapCmd;
        public csiMenu mnuMapCreate;
        public csiMenu mnuMapSelection;

        public edsMenu() { }

        /// <summary>
        /// Entry point for menu clicks. The argument is typed Object so any sender can be passed
        /// in. Anything that is not a csiMenu, including null, is ignored without error. The
        /// edsMenu itself is passed along with the clicked item.
        /// </summary>
        public void OnClick(Object menu)
        {
            if (menu != null)
            {
                if (menu is csiMenu)
                {
                    // The active domain takes precedence, and csiTaskManager.last is used only
                    // when no domain is active. When both are null the click does nothing and
                    // reports nothing.
                    if (csiTaskManager.activeDomain != null)
                        csiActionCommand.menuCommand(csiTaskManager.activeDomain, this, menu as csiMenu);
                    else if (csiTaskManager.last != null)
                        csiActionCommand.menuCommand(csiTaskManager.last, this, menu as csiMenu);
                }
            }
        } 
    }
}
