/*
 * Steps a simulation through time from a small player window. On load it takes the simulation
 * object from component and builds full start and end timestamps from each date plus its "H:M[:S]"
 * time text. curDate marks the player's position. Start runs simulate asynchronously through the
 * delegate while the UI thread polls curDate. The next, previous and rewind buttons each play one
 * step-sized interval and then refresh the component's views. component must be set before the
 * form loads, because Load dereferences it.
 */
using System;
using System.Windows.Forms;


using selbeZa;

namespace melnoMex
{
    public partial class frmSimulPlayer : Form
    {
        public selbeZa.csiSimulazione simulazione = null;
        /// <summary>
        /// Bound to simulate in Load so that start can run it with BeginInvoke.
        /// </summary>
        public selbeZa.simulateProcessDelegate simulation;
        public selbeZa.csiComponent component;

        // Periodo di simulazione
        public DateTime DataInizio = new DateTime();
        public string OraInizio;

        public DateTime DataFine = new DateTime();
        public string OraFine;

        /// <summary>
        /// Shared by the worker thread running simulate, which advances it, and by the UI thread,
        /// which reads it while polling.
        /// </summary>
        public DateTime curDate = new DateTime();

        public frmSimulPlayer()
        {
            InitializeComponent();
        }

        public bool simulate(DateTime from, DateTime to)
        {
            // Parametri simulazione 
            int passo = selbeZa.ExtDateTime.getTotalSeconds(simulazione.Passo);

            // Each pass plays the interval [curDate, curDate+passo]. From 00:00 to 01:00 with a
            // 900 s step it plays five intervals, starting at 00:00, 00:15, 00:30, 00:45 and
            // 01:00, and the last one reaches past to.
            for (curDate = from; curDate <= to; curDate = curDate.AddSeconds(passo))
            {
                component.play_simulate(curDate, curDate.AddSeconds(passo), true);
            }

            return true;
        }

        public void start()
        {
            CURDateTimePicker.Value = DataInizio;

            // Simulazione iniziale automatica
            //  - Eseguo la simulazione in modo asincrono
            //  - con un ciclo iterativo aggiorno le date del player
            //    mentre la simulazione è in corso
            System.IAsyncResult ar = simulation.BeginInvoke(DataInizio, DataFine, null, null);

            // Copies the worker's progress into the picker and DataCorrente. DoEvents keeps the
            // window painting and taking input until the simulation finishes.
            while (ar.IsCompleted == false)
            {
                CURDateTimePicker.Value = curDate;
                simulazione.DataCorrente = curDate;
                Application.DoEvents();
            }

            // Ends the asynchronous call, which rethrows any exception thrown inside simulate.
            simulation.EndInvoke(ar);
        }

        public void stop()
        {
        }

        private void frmSimulPlayer_Load(object sender, EventArgs e)
        {
            int ore = 0;
            int minuti = 0;

            simulation = simulate;
            // A returned object of another type makes the cast throw. A null result skips all
            // setup below.
            simulazione = (csiSimulazione)component.getObject(component.getSimulationType(), 1);

            // Numero di secondi dello step di simulazione
            if (object.Equals(simulazione, null) == false)
            {
                int passoSec = selbeZa.ExtDateTime.getTotalSeconds(simulazione.Passo);

                // Data/ora di inizio
                {
                    DataInizio = simulazione.DataInizio;

                    OraInizio = simulazione.OraInizio;
                    // "08:30" gives 8 h and 30 min. "08:30:15" also adds 15 s. A missing minute
                    // part is caught and leaves minuti at its prior value, but a bad seconds part
                    // throws.
                    string[] oraItem = OraInizio.Split(':');
                    try
                    {
                        ore = Convert.ToInt16(oraItem[0]);
                        minuti = Convert.ToInt16(oraItem[1]);
                    }
                    catch { }
                    int secondi = 0;
                    if (oraItem.Length > 2)
                        secondi = Convert.ToInt16(oraItem[2]);

                    DataInizio = DataInizio.AddHours(ore);
                    DataInizio = DataInizio.AddMinutes(minuti);
                    if (secondi > 0)
                        DataInizio = DataInizio.AddSeconds(secondi);
                }

                // Data/ora di fine
                {
                    DataFine = simulazione.DataFine;
                    OraFine = simulazione.OraFine;
                    string[] oraItem = OraFine.Split(':');
                    // Reset so that values parsed for the start time don't carry into the end time
                    // when parsing fails here.
                    ore = minuti = 0;
                    try
                    {
                        ore = Convert.ToInt16(oraItem[0]);
                        minuti = Convert.ToInt16(oraItem[1]);
                    }
                    catch { }
                    int secondi = 0;
                    if (oraItem.Length > 2)
                        secondi = Convert.ToInt16(oraItem[2]);

                    DataFine = DataFine.AddHours(ore);
                    DataFine = DataFine.AddMinutes(minuti);
                    DataFine = DataFine.AddSeconds(secondi);
                }

                // Gestione date di player
                curDate = DataInizio;

                // curDate now starts at DataInizio, so the first Next plays the first step.
                InizioDateTimePicker.Value = DataInizio;
                FineDateTimePicker.Value = DataFine;
                CURDateTimePicker.Value = DataInizio;
            }
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            start();
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            stop();
        }

        private void NavigatorPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            int passo = selbeZa.ExtDateTime.getTotalSeconds(simulazione.Passo);
            // Moves only if the whole next step ends by DataFine. At 10:00 with a 600 s step and
            // DataFine 10:05, nothing happens.
            if ((curDate.AddSeconds(passo) <= DataFine))
            {
                component.play_simulate(curDate, curDate.AddSeconds(passo), true);
                curDate = curDate.AddSeconds(passo);

                simulazione.DataCorrente = curDate;
                CURDateTimePicker.Value = curDate;

                // Both view states are updated before the simulation refresh command runs.
                component.UpdateViews(componentState.modified);
                component.UpdateViews(componentState.active);
                csiActionCommand.setSimulationRefresh(component, this);
            }
        }

        private void RewindButton_Click(object sender, EventArgs e)
        {
            int passo = selbeZa.ExtDateTime.getTotalSeconds(simulazione.Passo);
            {
                // Rewind jumps to DataInizio and replays only the first interval.
                curDate = DataInizio;

                component.play_simulate(curDate, curDate.AddSeconds(passo), true);

                CURDateTimePicker.Value = curDate;
                simulazione.DataCorrente = curDate;

                component.UpdateViews(componentState.modified);
                component.UpdateViews(componentState.active);
                csiActionCommand.setSimulationRefresh(component, this);
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            int passo = selbeZa.ExtDateTime.getTotalSeconds(simulazione.Passo);
            // Plays the interval that ends at curDate, [curDate-passo, curDate], then moves back,
            // but only if it starts at or after DataInizio.
            if ((curDate.AddSeconds(-passo) >= DataInizio))
            {
                component.play_simulate(curDate.AddSeconds(-passo), curDate, true);
                curDate = curDate.AddSeconds(-passo);

                simulazione.DataCorrente = curDate;
                CURDateTimePicker.Value = curDate;

                component.UpdateViews(componentState.modified);
                component.UpdateViews(componentState.active);
                csiActionCommand.setSimulationRefresh(component, this);
            }
        }
    }
}
