/*
 * Models menus as trees of zenlelixMenu nodes and routes menu clicks to the current task. Each
 * zenlelixMenu carries its display data (text, tag, tooltip, two bitmaps, a link object and a url)
 * plus a list of child nodes, so a whole menu hangs from one root node. pellelixMenu holds many
 * named root menus as public fields. Its OnClick passes a clicked node to
 * zenlelixActionCommand.menuCommand, together with the target task chosen from zenlelixTaskManager
 * and itself as the sender. The constructor of pellelixMenu assigns none of the menu fields, so
 * they stay null until set from outside.
 */
using selbeZa;
using ZenlelixWindowsApi;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace selbeZa
{
    /// <summary>
    /// A node of a menu tree. Children are other zenlelixMenu nodes in items, so submenus nest to
    /// any depth.
    /// </summary>
    public class zenlelixMenu
    {
        /// <summary>
        /// Initialised here so that every constructor that never touches items still leaves an
        /// empty, non-null child list.
        /// </summary>
        public List<zenlelixMenu> items = new List<zenlelixMenu>();
        /// <summary>
        /// Entries start enabled. Among the constructors, only the copy constructor sets this flag,
        /// taking it from its source.
        /// </summary>
        public bool bEnabled = true;

        public string text;
        public string tag;
        public string tooltip;
        public Bitmap image;
        public Bitmap large_image;
        public object link;
        public string url;

        /// <summary>
        /// Creates a shallow copy. items becomes a new list holding the same child references, so
        /// adding or removing children on the copy leaves the source's list unchanged, but the
        /// child nodes themselves are shared. The bitmaps and link are shared references too.
        /// </summary>
        public zenlelixMenu(zenlelixMenu menu) {
            text = menu.text;
            tag = menu.tag;
            items = new List<zenlelixMenu>(menu.items);
            bEnabled = menu.bEnabled;

            image = menu.image;
            large_image = menu.large_image;
            link = menu.link;
            url = menu.url;
        }

        public zenlelixMenu(string text, string tag)
        {
            this.text = text;
            this.tag = tag;
        }

        public zenlelixMenu(string text, string tag, zenlelixMenu[] items)
        {
            this.text = text;
            this.tag = tag;
        }

        public zenlelixMenu(string text, string tag, Bitmap image)
        {
            this.text = text;
            this.tag = tag;
            this.image = image;
        }

        /// <summary>
        /// Here the tooltip defaults to the display text. For example, ("Apri", "open", img, big)
        /// gives the tooltip "Apri". The constructor at 62 takes an explicit tooltip, and the other
        /// constructors leave it null.
        /// </summary>
        public zenlelixMenu(string text, string tag, Bitmap image, Bitmap large_image) {
            this.text = text;
            this.tag = tag;
            this.tooltip = text;
            this.image = image;
            this.large_image = large_image;
        }

        public zenlelixMenu(string text, string tag, string tooltip, Bitmap image, Bitmap large_image) {
            this.text = text;
            this.tag = tag;
            this.tooltip = tooltip;
            this.image = image;
            this.large_image = large_image;
        }

        /// <summary>
        /// Use this form, or the ones at 77 and 85, to attach a url to an entry. The other
        /// constructors leave url null.
        /// </summary>
        public zenlelixMenu(string text, string tag, Bitmap image, string url) {
            this.text = text;
            this.tag = tag;
            this.image = image;
            this.url = url;
        }

        public zenlelixMenu(string text, string tag, Bitmap image, Bitmap large_image, string url) {
            this.text = text;
            this.tag = tag;
            this.image = image;
            this.large_image = large_image;
            this.url = url;
        }

        public zenlelixMenu(string text, string tag, string url) {
            this.text = text;
            this.tag = tag;
            this.url = url;
        }
    }

    public class pellelixMenu
    {
        /// <summary>
        /// Does nothing, so every menu field below starts as null.
        /// </summary>
        public pellelixMenu()
        {
        }

        /// <summary>
        /// A click goes to the active domain first and otherwise to the last task. Nothing happens
        /// when neither is set, or when the argument is not a zenlelixMenu. This pellelixMenu is
        /// passed on as the sender.
        /// </summary>
        public void OnClick(object menu) {
            // Null arguments and arguments of any other type fall through silently, with no error
            // raised.
            if (menu != null) {
            if (menu is zenlelixMenu) {
                    // The active domain takes precedence over the last task. The node is cast only
                    // after the type check has passed, so the cast cannot throw here.
                    if (zenlelixTaskManager.activeDomain != null) zenlelixActionCommand.menuCommand(zenlelixTaskManager.activeDomain, this, (zenlelixMenu)menu);
                    else if (zenlelixTaskManager.last != null) zenlelixActionCommand.menuCommand(zenlelixTaskManager.last, this, (zenlelixMenu)menu);
                }
            }
        }

        /// <summary>
        /// Root references for the various menus. OnClick reads none of them, and any of them may
        /// still be null.
        /// </summary>
        public zenlelixMenu mnuMain; // menu main
        public zenlelixMenu mnuMainArchivi;
        public zenlelixMenu mnuMainView;
        public zenlelixMenu mnuMainService;
        public zenlelixMenu mnuMainHelp;
        public zenlelixMenu mainBarra;
        public zenlelixMenu resourceBarra;

        public zenlelixMenu mnuStudioTools;       // menu per le partiture della famiglia studioTools
        public zenlelixMenu mnuStudioToolsHelp;
        public zenlelixMenu mnuStudioToolsApp;
        public zenlelixMenu mnuStruCalc;          // menu per le partiture della famiglia struCalc
        public zenlelixMenu mnuStruCalcHelp;
        public zenlelixMenu mnuStruCalcApp;
        public zenlelixMenu mnuHydroCalc;          // menu per le partiture della famiglia hydroCalc
        public zenlelixMenu mnuHydroCalcHelp;
        public zenlelixMenu mnuHydroCalcApp;
        public zenlelixMenu mnuGeoCalc;          // menu per le partiture della famiglia geoCalc
        public zenlelixMenu mnuGeoCalcHelp;
        public zenlelixMenu mnuGeoCalcApp;
        public zenlelixMenu mnuImpCalc;          // menu per le partiture della famiglia impCalc
        public zenlelixMenu mnuImpCalcHelp;
        public zenlelixMenu mnuImpCalcApp;
        public zenlelixMenu mnuTopoCalc;          // menu per le partiture della famiglia topoCalc
        public zenlelixMenu mnuTopoCalcHelp;
        public zenlelixMenu mnuTopoCalcApp;

        /// <summary>
        /// The tree, list, cad, edit and map groups are separate roots, each a complete
        /// zenlelixMenu tree of its own.
        /// </summary>
        public zenlelixMenu mnuTree; // menu alberatura
        public zenlelixMenu mnuTreeCmd;
        public zenlelixMenu mnuList; // menu lista oggetti
        public zenlelixMenu mnuListCmd;
        public zenlelixMenu mnuListFilters;
        public zenlelixMenu mnuCadGenerale; // menu cad
        public zenlelixMenu mnuCadModifica;
        public zenlelixMenu mnuCadStrumenti;
        public zenlelixMenu mnuCadFormato;
        public zenlelixMenu mnuCadDisegna;
        public zenlelixMenu mnuCadTrasforma;
        public zenlelixMenu mnuCadVisualizza;
        public zenlelixMenu mnuCadCmd;
        public zenlelixMenu mnuCadCreate;
        public zenlelixMenu mnuCadSelection;
        public zenlelixMenu mnuCadNavigator;
        public zenlelixMenu mnuCadModel;
        public zenlelixMenu mnuCad3D;
        public zenlelixMenu mnuEdit; // menu editing
        public zenlelixMenu mnuEditCmd;
        public zenlelixMenu mnuEditNavigator;
        public zenlelixMenu mnuMapGenerale; // menu map
        public zenlelixMenu mnuMapModel;
        public zenlelixMenu mnuMapCmd;
        public zenlelixMenu mnuMapCreate;
        public zenlelixMenu mnuMapSelection;
    } // classe
} // namespace
