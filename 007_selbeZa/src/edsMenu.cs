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
        public zenlelixMenu mnuMain;
        public zenlelixMenu mnuMainArchivi;
        public zenlelixMenu mnuMainView;
        public zenlelixMenu mnuMainService;
        public zenlelixMenu mnuMainHelp;
        /// <summary>
        /// Men main per la barra principale
        /// </summary>
        public zenlelixMenu mainBarra;
        /// <summary>
        /// Men main per la barra risorse
        /// </summary>
        public zenlelixMenu resourceBarra;
        /// <summary>
        /// Men studi
        /// </summary>
        public zenlelixMenu mnuStudioTools;
        /// <summary>
        /// Men studi-aiuti
        /// </summary>
        public zenlelixMenu mnuStudioToolsHelp;
        /// <summary>
        /// Men studi-comandi
        /// </summary>
        public zenlelixMenu mnuStudioToolsApp;
        /// <summary>
        /// Men structural
        /// </summary>
        public zenlelixMenu mnuStruCalc;
        /// <summary>
        /// Men structural-aiuti
        /// </summary>
        public zenlelixMenu mnuStruCalcHelp;
        /// <summary>
        /// Men structural-comandi
        /// </summary>
        public zenlelixMenu mnuStruCalcApp;
        /// <summary>
        /// Men hydraulic
        /// </summary>
        public zenlelixMenu mnuHydroCalc;
        /// <summary>
        /// Men hydraulic-aiuti
        /// </summary>
        public zenlelixMenu mnuHydroCalcHelp;
        /// <summary>
        /// Men hydraulic-comandi
        /// </summary>
        public zenlelixMenu mnuHydroCalcApp;
        /// <summary>
        /// Men geotechnical
        /// </summary>
        public zenlelixMenu mnuGeoCalc;
        /// <summary>
        /// Men geotechnical-aiuti
        /// </summary>
        public zenlelixMenu mnuGeoCalcHelp;
        /// <summary>
        /// Men geotechnical-comandi
        /// </summary>
        public zenlelixMenu mnuGeoCalcApp;
        /// <summary>
        /// Men impianti
        /// </summary>
        public zenlelixMenu mnuImpCalc;
        /// <summary>
        /// Men impianti-aiuti
        /// </summary>
        public zenlelixMenu mnuImpCalcHelp;
        /// <summary>
        /// Men impianti-comandi
        /// </summary>
        public zenlelixMenu mnuImpCalcApp;
        /// <summary>
        /// Men topographic
        /// </summary>
        public zenlelixMenu mnuTopoCalc;
        /// <summary>
        /// Men topographic-aiuti
        /// </summary>
        public zenlelixMenu mnuTopoCalcHelp;
        /// <summary>
        /// Men topographic-comandi
        /// </summary>
        public zenlelixMenu mnuTopoCalcApp;

        /// <summary>
        /// Albero di men
        /// </summary>
        public zenlelixMenu mnuTree;
        /// <summary>
        /// men commands relativi all'albero
        /// </summary>
        public zenlelixMenu mnuTreeCmd;
        public zenlelixMenu mnuList;
        public zenlelixMenu mnuListCmd;
        public zenlelixMenu mnuListFilters;

        /// <summary>
        /// Men grafico cad
        /// </summary>
        public zenlelixMenu mnuCadGenerale;
        /// <summary>
        /// Men grafico cad-modifica
        /// </summary>
        public zenlelixMenu mnuCadModifica;
        /// <summary>
        /// Men grafico cad-strumenti
        /// </summary>
        public zenlelixMenu mnuCadStrumenti;
        /// <summary>
        /// Men grafico cad-formato
        /// </summary>
        public zenlelixMenu mnuCadFormato;
        /// <summary>
        /// Men grafico cad-disegna
        /// </summary>
        public zenlelixMenu mnuCadDisegna;
        /// <summary>
        /// Men grafico cad-trasforma
        /// </summary>
        public zenlelixMenu mnuCadTrasforma;
        /// <summary>
        /// Men grafico cad-visualizza
        /// </summary>
        public zenlelixMenu mnuCadVisualizza;
        /// <summary>
        /// Men commands grafico
        /// </summary>
        public zenlelixMenu mnuCadCmd;
        /// <summary>
        /// Men grafico cad-create
        /// </summary>
        public zenlelixMenu mnuCadCreate;
        /// <summary>
        /// Men grafico cad-selezione
        /// </summary>
        public zenlelixMenu mnuCadSelection;
        public zenlelixMenu mnuCadNavigator;
        public zenlelixMenu mnuCadModel;
        public zenlelixMenu mnuCad3D;
        /// <summary>
        /// Men rappresentazione
        /// </summary>
        public zenlelixMenu mnuEdit;
        /// <summary>
        /// Men commands rappresentazione
        /// </summary>
        public zenlelixMenu mnuEditCmd;
        public zenlelixMenu mnuEditNavigator;

        /// <summary>
        /// Men map generale
        /// </summary>
        public zenlelixMenu mnuMapGenerale;
        /// <summary>
        /// Men map model
        /// </summary>
        public zenlelixMenu mnuMapModel;
        /// <summary>
        /// Men commands map
        /// </summary>
        public zenlelixMenu mnuMapCmd;
        public zenlelixMenu mnuMapCreate;
        public zenlelixMenu mnuMapSelection;

        public edsMenu() { }

        /// <summary>
        /// Entry point for menu clicks. The argument is typed Object so any sender can be passed
        /// in. Anything that is not a zenlelixMenu, including null, is ignored without error. The
        /// edsMenu itself is passed along with the clicked item.
        /// </summary>
        public void OnClick(Object menu)
        {
            if (menu != null)
            {
                if (menu is zenlelixMenu)
                {
                    // The active domain takes precedence, and zenlelixTaskManager.last is used only
                    // when no domain is active. When both are null the click does nothing and
                    // reports nothing.
                    if (zenlelixTaskManager.activeDomain != null)
                        zenlelixActionCommand.menuCommand(zenlelixTaskManager.activeDomain, this, menu as zenlelixMenu);
                    else if (zenlelixTaskManager.last != null)
                        zenlelixActionCommand.menuCommand(zenlelixTaskManager.last, this, menu as zenlelixMenu);
                }
            }
        } 
    }
}
