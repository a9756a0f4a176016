namespace PipeStudio
{
    using static PipeEnum;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NLog;

    /// <summary>
    /// Calcola la portata nel tubo.
    /// </summary>
    public class PipeCalculator
    {
        /// <summary>
        /// Evento invcato ad ogni ciclo di iterazione
        /// </summary>
        /// <param name="args"></param>
        public delegate void EventHandlerUpdate(EventArgs args);

        /// <summary>
        /// Istanza ram di calcolo
        /// </summary>
        private readonly RAM_Calcolo _RAM_CALCOLO;

        /// <summary>
        /// Istanza ram file generali.
        /// </summary>
        private readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;

        /// <summary>
        /// Logger che verra passato al Pipecalculator.
        /// </summary>
        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Evento richiamato ad ogni iterazione
        /// </summary>
        public event EventHandlerUpdate Aggiorna = args => { };

        /// <summary>
        /// Densita' dell aria nel tubo
        /// </summary>
        public double RHO = 1.18;

        /// <summary>
        /// Viscosita' cinematica
        /// </summary>
        public double MU = 1.83 * Math.Pow(10, -5);

        /// <summary>
        /// Coefficiente K
        /// </summary>
        public double K = 1;

        /// <summary>
        /// Costante K minima
        /// </summary>
        private readonly double KMIN = 1E-12;

        /// <summary>
        /// Costruttore Inizializza i parametri di default
        /// </summary>
        public PipeCalculator()
        {
            // Binds the object returned by RAM_Calcolo.Instance; _RAM_GLOBALE is bound by its
            // field initializer, so both shared stores are set before any method runs and every
            // method reads the same current sensor and tree through them.
            this._RAM_CALCOLO = RAM_Calcolo.Instance;
        }

        /// <summary>
        /// Calcola la differenza di pressione data la curva del ventilatore
        /// </summary>
        /// <param name="m"> Portata in l/s</param>
        /// <param name="rpm"> rpm</param>
        public double GET_curve(double m, double rpm)
        {
            // Returns the fan pressure at flow m and the given rpm as a value no greater than
            // zero. The curve coefficients f_xx, f_x and f_c come from the current sensor's
            // i_curve, and rpm enters only through (rpm/1000)^2, so doubling rpm quadruples the
            // f_c term.
            try
            {
                // Converto da l/s a l/min
                m *= 60;
                double f =
                    (this._RAM_CALCOLO.current_Sensor.i_curve.f_xx * Math.Pow(m, 2)) -
                    (this._RAM_CALCOLO.current_Sensor.i_curve.f_x * m) +
                    (this._RAM_CALCOLO.current_Sensor.i_curve.f_c * Math.Pow(Convert.ToDouble(rpm) / 1000, 2));
                // Negating f turns a positive curve value into suction, and Math.Min turns any
                // positive result into 0. Example with m = 0 and rpm = 3000: f = 9 * f_c, so the
                // return is -9 * f_c when f_c is positive. GET_CalcFlow uses exactly this
                // zero-flow value, scaled by init, as its starting cap pressure.
                return Math.Min(0, -f);
            }
            catch (Exception ex)
            {
                // A failure, such as a null current_Sensor or i_curve, is logged and reported as
                // zero pressure instead of being rethrown, so the caller gets the same value as
                // for a curve at or above zero.
                this.logger.Error(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Calcola la costante per il calcolo di m
        /// </summary>
        /// <param name="dia"> diametro in mm</param>
        /// <returns></returns>
        public double GET_U(double dia)
        {
            try
            {
                // A kappa of exactly 1 turns off the diameter dependence, and every hole gets
                // coefficient 1. Otherwise the diameter is scaled by 1000 before the quadratic;
                // callers pass metres, since hole sizes are stored as millimetres * 0.001.
                // Example: 0.004 gives 0.0802*16 - 0.6142*4 + 1.9689 ≈ 0.795, and 0.006 gives ≈
                // 1.171. The result divides the pressure term of the hole velocity, so a larger
                // coefficient means a slower jet at the same pressure.
                if (this._RAM_CALCOLO.kappa == 1) return this._RAM_CALCOLO.kappa;
                // Equazione di tendenza della k in funzione del diametro
                // K = a*(DIAMETRO[mm])^2 + b*(DIAMETRO[mm])^ + c
                return (0.0802 * Math.Pow(dia * 1000, 2) - 0.6142 * dia * 1000 + 1.9689);
            }
            catch (Exception ex)
            {
                // Reached only after an exception, which is logged before the 0 below is returned.
                this.logger.Error(ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Calcola la densita' dell aria [Kg/m^3]
        /// </summary>
        /// <param name="t"> Temperatura</param>
        /// <param name="p"> Pressione</param>
        public void SET_rho(double t, double p)
        {
            // Example with the units noted below: t = 20 and p = 1013 give 352.83 / 293.15 ≈
            // 1.204, which replaces the 1.18 default. GET_CalcTree calls this first with the
            // current sensor's i_T_temperature and i_Pa_pressure, so RHO is current for every tree
            // calculation. A temperature of -273.15 makes the divisor zero and RHO infinite,
            // because floating-point division raises nothing for the catch to log.
            try
            {
                // t = temperatura in celsius
                // p = pressione in mbar
                this.RHO = 0.3483 * p / (t + 273.15);
            }
            catch (Exception ex)
            {
                // On an exception RHO keeps its previous value.
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Ottiene l'albero dato l'arco
        /// </summary>
        /// <returns> error result se errore altrimenti il parent di ritorno </returns>
        private C_PipeCalcTree GET_TreeByList()
        {
            // Builds the calculation tree from the shared node list _RAM_CALCOLO.epl. Each entry
            // is first mapped to its calculation node. Each node is then linked to the calculation
            // nodes that begin its downstream branches. The first entry in epl becomes the root,
            // so the order of the list decides the root. Any exception, such as First() on an
            // empty end-line list, is logged and an empty tree is returned.
            try
            {
                // conta fori che abbiamo
                List<C_PipeCalcNode> EPL = new List<C_PipeCalcNode>();
                foreach (T_PipeNode ep in this._RAM_CALCOLO.epl)
                {
                    double mm = this._RAM_CALCOLO.current_Sensor.i_current_DIA;
                    // GET_C_NodeFromT_Node supplies the data of each run that later steps use
                    // (hole diameters df_fori, segment lengths ls_distanze, sensor count), and EPL
                    // keeps the order of epl.
                    C_PipeCalcNode pcn = this._RAM_CALCOLO.current_Tree.GET_C_NodeFromT_Node(ep);
                    EPL.Add(pcn);
                    string df = "";
                    string ls = "";
                    foreach (double d in pcn.df_fori)
                    {
                        df += d + "  ";
                    }

                    foreach (double l in pcn.ls_distanze)
                    {
                        ls += l + "  ";
                    }

                    String log = "ns=>" + pcn.ns_numero_sensori + " dduct=>" + mm + " df=>" + df + " ls=>" + ls + " ep.ID=>" + ep.LABEL;
                }

                C_PipeCalcTree tree_result = new C_PipeCalcTree();

                foreach (C_PipeCalcNode pcn in EPL)
                {
                    // Only the first node processed becomes the root; later nodes leave it as it
                    // is.
                    if (tree_result.root == null)
                    {
                        tree_result.root = pcn;
                    }

                    // The shared tree's node with the same GUID provides the downstream links.
                    // Null slots in its next list are skipped, so a node can end up with fewer
                    // than two children.
                    foreach (T_PipeNode n in this._RAM_CALCOLO.current_Tree.GET_Node_By_GUID(pcn.ID_node, false).next)
                    {
                        if (n != null)
                        {
                            // Each downstream link is followed to the first end-of-line node of
                            // that branch, and the calculation node with that ID becomes the
                            // child, so plain nodes in between merge into one calculation node. If
                            // no calculation node has that ID, List.Find returns null and a null
                            // child is added.
                            T_PipeNode nn = this._RAM_CALCOLO.current_Tree.GET_EndLine_List(n).First();
                            pcn.next.Add(EPL.Find(x => x.ID_node == nn.ID));
                        }
                    }
                }

                return tree_result;
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
            // Returned after a logged failure, so callers receive an empty tree object rather than
            // null.
            return new C_PipeCalcTree();
        }

        /// <summary>
        /// Calcola Parbrand Colebrook White Equation
        /// </summary>
        /// <param name="re"> Numero di Reynolds</param>
        /// <param name="e"> Rapporto tra rugosita e diametro interno</param>
        /// <returns></returns>
        public double GET_lambda(double re /*Reynolds*/, double e /*Rapporto Rugosita*/)
        {
            // solver testato
            try
            {
                double step_resolve;
                // Explicit estimate of the turbulent friction factor: lambda = 1 / step_resolve^2.
                // Example: re = 10000 and e = 0.0012 give 6.9e-4 + (3.24e-4)^1.11 ≈ 8.24e-4, log10
                // ≈ -3.084, step_resolve ≈ 5.551 and lambda ≈ 0.0324.
                step_resolve = -1.8 * Math.Log10(6.9 / re + Math.Pow(e / 3.7, 1.11));

                // Normally re at or below 2100 gives the laminar value 64/re, and anything above
                // gives the turbulent estimate, floored at KMIN. With force_lambda set, which
                // GET_CalcTree does for its second round of attempts, the two values are averaged
                // for every re, which removes the jump at 2100; re = 2000 then gives (0.032 +
                // turbulent) / 2. An re of 0 makes 64/re infinite rather than throwing.
                return this._RAM_CALCOLO.force_lambda
                    ? (64/ re + Math.Max(Math.Pow(1/ step_resolve, 2), this.KMIN))/2
                    : re <= 2100 ? 64 / re : Math.Max(Math.Pow(1/ step_resolve, 2), this.KMIN);
            }
            catch (Exception ex)
            {
                // After a logged exception 0 is returned, which makes that segment's friction loss
                // zero.
                this.logger.Error(ex.Message);
            }
            return 0;
        }

        /// <summary>
        /// Risolve il sistema lineare con il metodo Lower-Upper
        /// </summary>
        /// <param name="n">Dimensiona della matrice</param>
        /// <param name="matrix">Matrice n*n</param>
        /// <param name="rightPart">Vettore di destra</param>
        /// <returns></returns>
        public double[] EXE_SolveUsingLU(int n, double[,] matrix, double[] rightPart)
        {
            // Solves matrix * x = rightPart by Doolittle LU factorisation without row exchanges.
            // U, including its diagonal, and the strictly lower part of L are stored together in
            // matrixL, and L's unit diagonal is implied. matrix and rightPart are only read. A
            // zero pivot produces infinities or NaN rather than an exception. Example: matrix
            // [[2,1],[4,3]] with b = [3,7] gives U row 0 = 2,1, L[1,0] = 2, U[1,1] = 1, then y =
            // 3,1 and x = 1,1.
            double[,] matrixL = new double[n, n];
            double S;

            // Calcolo fattorizzazione LU della matrice matrix
            for (int j = 0; j < n; j++)
            {
                // Row j of U: each entry subtracts the dot product of the L row j and the U column
                // i already computed.
                for (int i = j; i < n; i++)
                {
                    S = 0;
                    for (int k = 0; k < j; k++)
                    {
                        S = S + (matrixL[j, k] * matrixL[k, i]);
                    }

                    matrixL[j, i] = matrix[j, i] - S;
                }

                // Column j of L below the diagonal, divided by the U pivot just found; this needs
                // row j of U to be finished first, which is why the two inner loops run in this
                // order.
                for (int i = j + 1; i < n; i++)
                {
                    S = 0;
                    for (int k = 0; k < j; k++)
                    {
                        S = S + (matrixL[i, k] * matrixL[k, j]);
                    }

                    matrixL[i, j] = (1 / matrixL[j, j]) * (matrix[i, j] - S);
                }
            }

            // Risoluzione del sistema lineare  --  Matrix * x = b        Spart = b  ;  Grande = x
            double[] y = new double[n];

            // Passo 1  --->  Sostituzioni in avanti      Calcolo Temp : Matrix * x = b    ->     Temp = L(-1)*b
            // Calcolo Spart = L(-1)*b
            for (int i = 0; i < n; i++)
            {
                // Forward substitution L*y = rightPart needs no division, because L has ones on
                // its diagonal.
                S = 0;
                for (int j = 0; j < i; j++)
                {
                    S = S + (matrixL[i, j] * y[j]);
                }

                y[i] = rightPart[i] - S;
            }

            double[] x = new double[n];

            // Passo 2  --->  Sostituzioni all'indietro
            // Calcolo Grande = inv(Matrix) * b = U(-1)*Spart
            for (int i = n - 1; i >= 0; i--)
            {
                // Back substitution U*x = y runs from the last row upward and divides by U's
                // diagonal.
                S = 0;
                for (int j = i + 1; j < n; j++)
                {
                    S = S + (matrixL[i, j] * x[j]);
                }

                x[i] = (1 / matrixL[i, i]) * (y[i] - S);
            }

            return x;
        }

        /// <summary>
        /// Esegue l'iterzione sul dotto iniziale.
        /// </summary>
        /// <param name="dduct"> diametro del dotto</param>
        /// <param name="ns"> numero sensori</param>
        /// <param name="ls"> lista distanze di ogni tetsta</param>
        /// <param name="df"> lista diametri di ogni testa</param>
        /// <param name="dp0"> delta pressione da usare all inizio</param>
        /// <param name="fix_dp">delta da riparare</param>
        /// <param name="mf"> Erogazione del foro in lt/min</param>
        /// <param name="vf"> Velocita del foro in m/s</param>
        /// <param name="tt"> Erogazione del foro verso la std in lt/min</param>
        /// <param name="vt">Velocita del foro verso la std in m/s</param>
        /// <param name="m">Flusso nel tubo</param>
        /// <param name="dp">Perdita di carico nel dotto</param>
        public void EXE_ductini(double dduct, int ns, double[] ls, double[] df, double dp0, double fix_dp, ref double[] mf, ref double[] vf, ref double[] tt, ref double[] vt,
            ref double m, ref double dp)
        {
            // Starts a cap's run: the pressure guess dp0 at the cap hole gives that hole's
            // velocity and mass flow, which then seed EXE_duct for the rest of the run. On return
            // mf[0] is a volume flow like the other mf entries, m is the run's outlet mass flow
            // and dp its outlet pressure.
            try
            {
                // Forces the starting pressure to at most -KMIN, so -2*dp0 is positive and the
                // square root is real; a zero or positive dp0 from the solver becomes -1e-12 and
                // gives an almost zero first-hole velocity.
                dp0 = Math.Min(-this.KMIN, dp0);
                // Velocity at the cap hole df[0] from the pressure: v = sqrt(-2*dp0 / (U*RHO)).
                // Example: dp0 = -50, U = 1 and RHO = 1.2 give sqrt(83.33) ≈ 9.13.
                vf[0] = Math.Sqrt(-2 * dp0 / ((this.GET_U(df[0])) * this.RHO));

                mf[0] = this.RHO * (Math.PI / 4 * Math.Pow(df[0], 2)) * vf[0];
                // Mass flow through the hole as RHO * area * velocity; with df[0] = 0.004 the area
                // is 1.257e-5 and the example gives ≈ 1.38e-4. The KMIN floor keeps the starting
                // flow, and so the first duct velocity in EXE_duct, above zero.
                mf[0] = Math.Max(mf[0], KMIN);

                // The cap hole's mass flow becomes the initial flow m0 of the duct walk. EXE_duct
                // fills only indices 1 and up of mf and vf, so the mf[0] and vf[0] set here are
                // kept.
                this.EXE_duct(
                    dduct,
                    ns,
                    ls,
                    df,
                    mf[0],
                    dp0,
                    fix_dp,
                    ref mf,
                    ref vf,
                    ref tt,
                    ref vt,
                    ref m,
                    ref dp);


                // Converts the cap hole flow to the units EXE_duct uses for the other holes:
                // divide by RHO, then multiply by 1000*60. The example becomes 1.147e-4 * 60000 ≈
                // 6.88. This has to run after EXE_duct, which needed the mass value as m0.
                mf[0] = mf[0] / this.RHO * 1000 * 60;
                // Inserisco la portata del foro normalizzato
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }


        /// <summary>
        /// Walks one run from the cap end toward its outlet, given the entering mass flow m0 and
        /// the pressure dp0. ls, df and the four output arrays need at least ns entries each. With
        /// ns of 0, ls[ns - 1] is out of range; the exception is caught and logged with the outputs
        /// partly written. cpl adds a loss of cpl * RHO * v^2 / 2 on the last segment only. On
        /// return m holds the outlet mass flow and dp the outlet pressure.
        /// </summary>
        public void EXE_duct(double dduct, int ns, double[] ls, double[] df, double m0, double dp0, double cpl, ref double[] mf, ref double[] vf, ref double[] tt, ref double[] vt,
            ref double m, ref double dp)
        {
            try
            {

                // The relative roughness divides 0.03 by the diameter times 1000, so dduct = 0.025
                // gives e = 0.0012. The starting velocity is m0 divided by RHO and the duct
                // cross-section.
                double vel;
                double dp_1;
                //Rugosita' della canalizzazione
                double e = 0.03 / (dduct * 1000);

                //Inizializzo la velocita 
                vel = m0 / ((this.RHO) * (Math.PI / 4 * Math.Pow(dduct, 2)));

                //Inizializzo la dp
                dp = Math.Min(dp0, -KMIN);

                // For each inner hole i, the segment before it (ls[i - 1]) is charged a friction
                // loss at the current velocity, and the hole discharges at the resulting pressure.
                // Its flow is then added to the duct velocity as (df[i]/dduct)^2 * vf[i]: a 4 mm
                // hole at 9 m/s in a 25 mm duct adds 0.0256*9 ≈ 0.23 m/s. Index 0 is the cap hole
                // handled by EXE_ductini.
                for (int i = 1; i <= ns - 1; i++)
                {
                    //Coin reynolds numb
                    double re = ((this.RHO) * (vel) * dduct) / this.MU;
                    //Perdita di carico
                    dp_1 = -this.GET_lambda(re, e) * ls[i - 1] / dduct * 0.5 * this.RHO * Math.Pow(vel, 2);

                    // Each loss is non-positive while lambda and the velocity are non-negative, so
                    // dp never rises along the duct and -2*dp stays usable in the square root.
                    dp = dp_1 + dp;

                    // velocita' in pressione
                    vf[i] = Math.Sqrt(-2 * dp / ((this.GET_U(df[i])) * this.RHO));

                    // m is the mass flow of the segment just walked, before hole i is added. tt[i
                    // - 1] stores it divided by RHO and scaled by 1000*60, the same conversion
                    // applied to mf[0].
                    m = (this.RHO) * (vel) * (Math.PI / 4 * Math.Pow(dduct, 2));
                    // Erogazione del foro corrente nel dotto corrente
                    tt[i - 1] = m / (this.RHO) * 1000 * 60;

                    // Erogazione del foro nell' ambiente
                    mf[i] = vf[i] * Math.PI * Math.Pow(df[i], 2) / 4 * 1000 * 60;
                    // Velocita del foro corrente verso la std.
                    vt[i - 1] = vel * this._RAM_GLOBALE.i_time_cheat;
                    // vt[i - 1] is the segment velocity times the global i_time_cheat factor. It
                    // is also multiplied by i_btime_cheat when the pressure here is below the
                    // global i_pascal_cheat threshold, and the last segment uses the same rule.
                    if (dp < RAM_Globale.Instance.i_pascal_cheat)
                    {
                        vt[i - 1] = vt[i - 1] * RAM_Globale.Instance.i_btime_cheat;
                    }

                    // Calcolo portata
                    vel = vel + Math.Pow(df[i] / dduct, 2) * vf[i];
                }

                // After the last hole, the final segment ls[ns - 1] is charged at the fully
                // accumulated velocity.
                double re2 = ((this.RHO) * (vel) * dduct) / this.MU;
                // Besides friction, the last segment subtracts cpl times the dynamic pressure
                // RHO*v^2/2. GET_CalcFlow passes each node's fix_dp as cpl, so a node with fix_dp
                // = 0 has friction only.
                dp = -this.GET_lambda(re2, e) * ls[ns - 1] / dduct * 0.5 * this.RHO * Math.Pow(vel, 2) + dp - cpl * this.RHO * (Math.Pow(vel, 2) * 0.5);

                // Erogazione del dotto
                m = (this.RHO) * (vel) * (Math.PI / 4 * Math.Pow(dduct, 2));
                // The final mass flow is what parent junctions read as m_portata_tratto, and tt[ns
                // - 1] is its converted volume flow.
                tt[ns - 1] = m / (this.RHO) * 1000 * 60;
                // m / (RHO * area) gives back the final velocity, then the same i_time_cheat and
                // threshold scaling as inside the loop is applied.
                vt[ns - 1] = (m / (this.RHO * (Math.PI / 4 * Math.Pow(dduct, 2)))) * this._RAM_GLOBALE.i_time_cheat;
                if (dp < RAM_Globale.Instance.i_pascal_cheat)
                {
                    vt[ns - 1] = vt[ns - 1] * RAM_Globale.Instance.i_btime_cheat;
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Resetta i valori modificati dai vari cicli di iterazione
        /// </summary>
        /// <param name="EPL">lista sella root dell albero</param>
        private void RESET_Data(List<C_PipeCalcNode> EPL)
        {
            // Clears every node's flow and loss and gives each node new zeroed output arrays sized
            // to its ns_numero_sensori. EXE_ductini and EXE_duct index these arrays up to ns - 1,
            // so the lengths must match the current sensor counts. A negative count makes the
            // allocation throw; the exception is logged and the remaining nodes are left unreset.
            try
            {
                foreach (C_PipeCalcNode pcn in EPL)
                {
                    pcn.m_portata_tratto = 0;
                    pcn.dpf_perdita_carico = 0;
                    pcn.mf_portata_foro = new double[pcn.ns_numero_sensori];
                    pcn.mt_portata_tratto = new double[pcn.ns_numero_sensori];
                    pcn.vf_velocita_foro = new double[pcn.ns_numero_sensori];
                    pcn.vt_velocita_tratto = new double[pcn.ns_numero_sensori];
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Calcola la portata sul tubo.
        /// </summary>
        /// <param name="init"> Valore di inizializzazione</param>
        /// <param name="EPL"> Albero rappresentato in lista</param>
        /// <returns>ritorna se ha avuto una convergenza di iterazione.</returns>
        private bool GET_CalcFlow(double init, List<C_PipeCalcNode> EPL)
        {
            // Solves the tree for one starting pressure factor init and reports whether it
            // converged. The unknowns are the cap pressures dp0. Each pass computes the caps with
            // EXE_ductini, computes the junctions with EXE_duct from their children, and then
            // measures the residuals: each junction's pressure difference between branches, plus
            // the gap between the fan curve at the root flow and the root pressure. Broyden steps
            // adjust dp0 for up to 500 iterations. Results are left on the nodes in EPL.
            try
            {
                // Raised once per call, before any check, so subscribers see every attempt,
                // including those on an empty list.
                this.Aggiorna(new EventArgs());

                // Size of the system: one unknown per T fitting or FA100 sensor node, plus one for
                // the fan. The junction residuals fill the first count_valve - 1 slots only when
                // every non-cap node has one of these two types, and the last slot is kept for the
                // fan equation.
                int count_valve = EPL.FindAll(x => x.TYPE == NodeType.N_FITTING_T || x.TYPE == NodeType.N_SENSOR_FA100).Count + 1;

                // Checked after count_valve is set, when count_valve is 1; an empty list returns
                // false before any computation.
                if (EPL.Count == 0) return false;

                // The first preorder node is the root whose flow and pressure enter the fan
                // residual.
                C_PipeCalcNode root = EPL.First();

                //RPM in analisi
                double rpm_selected_sensore = this._RAM_CALCOLO.current_Sensor.s_currentRPM;

                // Holds the non-cap nodes in the order they are met. Popping reverses that order,
                // so in a preorder list children come off the stack before their parents.
                Stack<C_PipeCalcNode> curve = new Stack<C_PipeCalcNode>();



                //diametro dutto
                double bool_fan_CureDia = _RAM_CALCOLO.current_Sensor.i_current_DIA / 1000.0;
                // Rigid runs use the sensor's duct diameter converted to metres. Flex-cap runs use
                // the DESIGNER/FLEX entry of the settings INI instead, or 0.008 when that entry
                // reads 0.
                double flex_diameter = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "FLEX");
                flex_diameter = flex_diameter == 0 ? 0.008 : flex_diameter;


                // Convergence tolerance from DESIGNER/EPS, defaulting to 0.01 when the entry reads
                // 0; both the step norm and the residual norm must fall below it.
                double convergence_eps = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "EPS");
                convergence_eps = convergence_eps == 0 ? 0.01 : convergence_eps;

                double[] dp0 = new double[count_valve];

                // Runs before the first pass so that every node's output arrays match its sensor
                // count.
                this.RESET_Data(EPL);
                for (int i = 0; i < count_valve; i++)
                {
                    // Every cap starts at the same pressure, the fan pressure at zero flow times
                    // init. Example: GET_curve(0, rpm) = -400 and init = 0.75 give -300 in every
                    // entry. An init of 0 gives 0, which EXE_ductini floors to -KMIN.
                    dp0[i] = init* GET_curve(0, rpm_selected_sensore);
                }

                //Indice di iterazione
                int index = 0;
                //Calcolo dei dutti iniziali
                foreach (C_PipeCalcNode pcn in EPL)
                {

                    // Only END_CAP, FLEX_CAP and TEST_CAP nodes start from a pressure guess. Every
                    // other node waits on the stack until its children are computed.
                    if (pcn.TYPE != NodeType.N_END_CAP && pcn.TYPE != NodeType.N_FLEX_CAP && pcn.TYPE != NodeType.N_TEST_CAP)
                    {
                        String skip = "SKIP DUCTINI -> index:" + EPL.IndexOf(pcn);
                        //Serve a evitare calcoli multipli sullo stesso dotto
                        curve.Push(pcn);
                        continue;
                    }

                    // Caps take dp0 entries in the order they appear in EPL, with index counting
                    // from 0, and a flex cap uses flex_diameter as its duct size.
                    this.EXE_ductini(
                            pcn.TYPE != NodeType.N_FLEX_CAP ? bool_fan_CureDia : flex_diameter,
                            pcn.ns_numero_sensori,
                            pcn.ls_distanze,
                            pcn.df_fori,
                            dp0[index],
                            pcn.fix_dp,
                            ref pcn.mf_portata_foro,
                            ref pcn.vf_velocita_foro,
                            ref pcn.mt_portata_tratto,
                            ref pcn.vt_velocita_tratto,
                            ref pcn.m_portata_tratto,
                            ref pcn.dpf_perdita_carico
                    );
                    // isCalc makes this node count as ready in its parent's readiness check.
                    pcn.isCalc = true;

                    index++;
                    String log = "ductini -> index:" + EPL.IndexOf(pcn) + " | " + pcn.m_portata_tratto;
                }

                //Altri dotti
                while (curve.Count > 0)
                {
                    C_PipeCalcNode pcn = curve.Pop();

                    // A node is ready once every child has isCalc set; otherwise it goes straight
                    // back on the stack and is popped again next. This requires children to be
                    // ready before their parent comes off, which the reverse preorder order
                    // provides.
                    bool passed = true;
                    foreach (C_PipeCalcNode pp in pcn.next)
                    {
                        if (!pp.isCalc)
                        {
                            passed = false;
                        }
                    }

                    if (!passed)
                    {
                        curve.Push(pcn);
                        String skip = "SKIP SKIP DUCTINI  -> index:" + EPL.IndexOf(pcn);
                        continue;
                    }


                    // The junction's inlet flow is the sum of its children's outlet flows. Its
                    // starting pressure is the single child's pressure, or the mean of the two
                    // children's pressures. Example: children at -120 and -130 with flows 2e-4 and
                    // 3e-4 give m0 = 5e-4 and dp0 = -125.
                    double flowbeck = 0;
                    double dp = 0;

                    if (pcn.next[0] != null)
                    {
                        flowbeck += pcn.next[0].m_portata_tratto;
                        dp = pcn.next[0].dpf_perdita_carico;
                    }

                    if (pcn.next.Count > 1)
                    {
                        flowbeck += pcn.next[1].m_portata_tratto;
                        dp = (pcn.next[0].dpf_perdita_carico + pcn.next[1].dpf_perdita_carico) * .5;
                    }

                    // A junction run uses its fix_dp as the extra last-segment loss, the same way
                    // a cap run does.
                    this.EXE_duct(
                            pcn.TYPE != NodeType.N_FLEX_CAP ? bool_fan_CureDia : flex_diameter,
                            pcn.ns_numero_sensori,
                            pcn.ls_distanze,
                            pcn.df_fori,
                            flowbeck,
                            dp,
                            pcn.fix_dp,
                            ref pcn.mf_portata_foro,
                            ref pcn.vf_velocita_foro,
                            ref pcn.mt_portata_tratto,
                            ref pcn.vt_velocita_tratto,
                            ref pcn.m_portata_tratto,
                            ref pcn.dpf_perdita_carico
                    );
                    pcn.isCalc = true;
                    index++;

                    String log = "duct -> index:" + EPL.IndexOf(pcn) + " | " + pcn.m_portata_tratto;
                }

                //Calcolo matrice

                //matrix con sistema  
                // dot(, X) = Y  
                // Calcolo x
                double[,] m_matrix = new double[count_valve, count_valve];
                // old holds the previous Jacobian estimate and starts as the identity, so the
                // first step is just the negated residual.
                double[,] old = new double[count_valve, count_valve];
                // avalue holds the residual vector F, and delta holds the next step for dp0.
                double[] avalue = new double[count_valve];
                double[] delta = new double[count_valve];
                //dPm/dDdpn
                int indexMatrix = 0;
                // Residual for each junction in EPL order: the first child's pressure minus the
                // second child's, or the single child's pressure when there is only one. Balanced
                // branches make the entry zero.
                for (int i = 0; i < EPL.Count; i++)
                {
                    C_PipeCalcNode pcn = EPL[i];
                    if (pcn.TYPE != NodeType.N_END_CAP && pcn.TYPE != NodeType.N_FLEX_CAP && pcn.TYPE != NodeType.N_TEST_CAP)
                    {
                        double current_dp = 0;
                        double back_dp = pcn.next[0].dpf_perdita_carico;
                        current_dp += pcn.next[0].dpf_perdita_carico;
                        if (pcn.next.Count > 1)
                        {
                            current_dp -= pcn.next[1].dpf_perdita_carico;
                        }

                        avalue[indexMatrix] = current_dp;

                        indexMatrix++;
                    }
                }

                // Fan residual: the fan curve at the root flow (mass flow divided by RHO) minus
                // the pressure computed at the root. It is zero when the fan supplies exactly the
                // suction the tree needs.
                avalue[count_valve - 1] = GET_curve(root.m_portata_tratto / this.RHO, rpm_selected_sensore) - root.dpf_perdita_carico; // F di I
                // With old equal to the identity, delta = -F is the Newton step for a unit
                // Jacobian.
                for (int i = 0; i < count_valve; i++)
                {
                    delta[i] = -1 * avalue[i];
                    old[i, i] = 1;
                }

                int[] iv = new int[count_valve];
                double[] w1 = new double[count_valve];
                // n_avalue receives the new residuals each iteration and is then reused to hold
                // the linear solve's result.
                double[] n_avalue = new double[count_valve];
                //Metodo Broyden
                for (int i = 1; i <= 500; i++)
                {
                    // A failure inside one iteration is logged as a warning, and the next
                    // iteration continues from whatever dp0, delta and matrix state had been
                    // updated.
                    try
                    {
                        // Aggiorno le ddpm
                        index = 0;
                        // learning_rate comes from the shared store: GET_CalcTree halves it
                        // between rounds of attempts, and convergence here resets it to 1 for
                        // later calls.
                        for (int j = 0; j < count_valve; j++)
                        {
                            // Every unknown moves by its step scaled by learning_rate. Only the
                            // first count_valve - 1 entries feed caps directly; the last one feeds
                            // none.
                            dp0[j] = dp0[j] + (delta[j] * _RAM_CALCOLO.learning_rate);
                        }

                        //Calcolo i dutini di nuovo 
                        foreach (C_PipeCalcNode pcn in EPL)
                        {
                            // Same two-phase pass as before the loop. isCalc is still set from the
                            // first pass, so the readiness check below passes for every node and
                            // the order comes from the stack alone.
                            if (pcn.TYPE != NodeType.N_END_CAP && pcn.TYPE != NodeType.N_FLEX_CAP && pcn.TYPE != NodeType.N_TEST_CAP)
                            {
                                String skip = "SKIP DUCTINI -> index:" + EPL.IndexOf(pcn);

                                curve.Push(pcn);
                                //Serve per evitare calcoli multipli sullo stesso dotto
                                continue;
                            }

                            // Caps again read dp0 from index 0 upward, because index was reset at
                            // the start of this iteration.
                            this.EXE_ductini(
                                   pcn.TYPE != NodeType.N_FLEX_CAP ? bool_fan_CureDia : flex_diameter,
                                   pcn.ns_numero_sensori,
                                   pcn.ls_distanze,
                                   pcn.df_fori,
                                   dp0[index],
                                   pcn.fix_dp,
                                   ref pcn.mf_portata_foro,
                                   ref pcn.vf_velocita_foro,
                                   ref pcn.mt_portata_tratto,
                                   ref pcn.vt_velocita_tratto,
                                   ref pcn.m_portata_tratto,
                                   ref pcn.dpf_perdita_carico
                            );
                            pcn.isCalc = true;
                            index++;
                            String log = "ductini -> index:" + EPL.IndexOf(pcn) + "|" + pcn.m_portata_tratto;
                        }

                        //Altri dotti
                        
                        while (curve.Count > 0)
                        {
                            C_PipeCalcNode pcn = curve.Pop();


                            bool passed = true;
                            foreach (C_PipeCalcNode pp in pcn.next)
                            {
                                if (!pp.isCalc)
                                {
                                    passed = false;
                                }
                            }

                            if (!passed)
                            {
                                curve.Push(pcn);
                                String skip = "SKIP SKIP DUCTINI  -> index:" + EPL.IndexOf(pcn);
                                continue;
                            }

                            // Same rule for inlet flow and starting pressure as in the first pass.
                            double flowbeck = 0;
                            double dp = 0;
                            if (pcn.next[0] != null)
                            {
                                flowbeck += pcn.next[0].m_portata_tratto;
                                dp = pcn.next[0].dpf_perdita_carico;
                            }

                            if (pcn.next.Count > 1)
                            {
                                flowbeck += pcn.next[1].m_portata_tratto;
                                dp = (pcn.next[0].dpf_perdita_carico + pcn.next[1].dpf_perdita_carico) * .5;
                            }
                            
                            
                            this.EXE_duct(
                                    pcn.TYPE != NodeType.N_FLEX_CAP ? bool_fan_CureDia : flex_diameter,
                                    pcn.ns_numero_sensori,
                                    pcn.ls_distanze,
                                    pcn.df_fori,
                                    flowbeck,
                                    dp,
                                    pcn.fix_dp,
                                    ref pcn.mf_portata_foro,
                                    ref pcn.vf_velocita_foro,
                                    ref pcn.mt_portata_tratto,
                                    ref pcn.vt_velocita_tratto,
                                    ref pcn.m_portata_tratto,
                                    ref pcn.dpf_perdita_carico
                            );
                            pcn.isCalc = true;
                            index++;

                            String log = "duct -> index:" + EPL.IndexOf(pcn) + " | " + pcn.m_portata_tratto;
                        }

                        //Dopo aver fatto i calcoli sui dotti aggiorno la matrice


                        indexMatrix = 0;

                        // Recomputes the residuals with the same junction and fan rules as before
                        // the loop, now from this iteration's results.
                        for (int j = 0; j < EPL.Count; j++)
                        {
                            C_PipeCalcNode pcn = EPL[j];

                            if (pcn.TYPE != NodeType.N_END_CAP && pcn.TYPE != NodeType.N_FLEX_CAP && pcn.TYPE != NodeType.N_TEST_CAP)
                            {
                                double current_dp = 0;
                                double back_dp = pcn.next[0].dpf_perdita_carico;
                                current_dp += pcn.next[0].dpf_perdita_carico;
                                if (pcn.next.Count > 1)
                                {
                                    current_dp -= pcn.next[1].dpf_perdita_carico;
                                }

                                n_avalue[indexMatrix] = current_dp;

                                indexMatrix++;
                            }
                        }
                        n_avalue[count_valve - 1] = GET_curve(root.m_portata_tratto/this.RHO, rpm_selected_sensore) - root.dpf_perdita_carico;
                        // The new residuals are copied into avalue before the solve overwrites
                        // n_avalue, so avalue still holds F for the norm check.
                        avalue =(double[]) n_avalue.Clone();
                        // Rank-one update of the Jacobian estimate: B = old + F_new * delta^T /
                        // (delta . delta). The previous step satisfied old * delta = -F_old, so
                        // the usual secant term F_new - F_old - old * delta reduces to F_new when
                        // the full step was taken (learning_rate 1). A zero delta makes dotproduct
                        // infinite rather than throwing.
                        double dotproduct = 0;
                        for (int j = 0; j < count_valve; j++)
                        {
                            dotproduct += (delta[j] * delta[j]);
                        }

                        dotproduct = 1 / dotproduct;

                        for (int z = 0; z < count_valve; z++)
                        {
                            for (int j = 0; j < count_valve; j++)
                            {
                                m_matrix[z, j] = old[z, j] + (dotproduct * n_avalue[z] * delta[j]);
                            }
                        }

                        // old becomes the updated estimate, so the relation old * delta = -F holds
                        // again for the delta computed next.
                        old = (double[,]) m_matrix.Clone();

                        index = count_valve;

                        //Risolvo il sistema lineare
                        int n = index;
                        // Solves B * s = F_new; the next step is -s, the quasi-Newton step that
                        // drives the linearised residual to zero.
                        n_avalue = this.EXE_SolveUsingLU(n, m_matrix, n_avalue);
                        for (int j = 0; j < count_valve; j++)
                        {
                            delta[j] = -n_avalue[j];
                        }

                        // Euclidean norms of the new step and of the current residual. Example:
                        // delta = (0.003, 0.004) gives step_norm 0.005.
                        double step_norm = 0;
                        double residual_norm = 0;
                        for (int j = 0; j < count_valve; j++)
                        {
                            step_norm += (Math.Pow(delta[j], 2));
                            residual_norm += (Math.Pow(avalue[j], 2));
                        }

                        step_norm = Math.Sqrt(step_norm);
                        residual_norm = Math.Sqrt(residual_norm);

                        //Convergenza
                        if (step_norm < convergence_eps & residual_norm < convergence_eps)
                        {
                            String log = "CONVERGE: fn " + residual_norm + " ddpn" + step_norm + "  - " + i + "eps = " + convergence_eps +
                                "lambda " + _RAM_CALCOLO.force_lambda + "FIXDDP " + _RAM_CALCOLO.learning_rate;

                            // On success the sensor gets status 1, and the shared learning rate is
                            // restored to 1 for later calls.
                            _RAM_CALCOLO.current_Sensor.i_calc_status = 1;
                            _RAM_CALCOLO.learning_rate = 1;
                            return true;
                        }

                        
                        String status = "NON CONVERGE iters:" + i + " | ddpn" + step_norm + " < eps | fn" + residual_norm + " < eps" + convergence_eps;
                        // Either norm above 100000 is treated as divergence and ends this attempt
                        // with false, so GET_CalcTree can try another init.
                        if (step_norm > 100000 || residual_norm > 100000)
                        {
                            return false;
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Warn(e.Message);
                    }
                }

                // The loop is capped at 500 iterations. Running out is reported as
                // non-convergence.
                //Errore non convergenza
                return false;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return false;


        }

        /// <summary>
        /// Ritorna la lista delle teste con stesso diametro di quella in analisi
        /// </summary>
        /// <param name="EPL">Lista di nodi</param>
        /// <param name="dia">Diametro in analisi</param>
        /// <returns>La lista delle teste con stesso diametro di quella in analisi</returns>
        public List<C_PipeCalcNode> GET_SameDiaTree(List<C_PipeCalcNode> EPL, double dia)
        {
            // Sets every sensing hole (is_is_sens true) to diameter dia in place and returns the
            // same list. FA100 sensor nodes are skipped entirely, and on T fittings hole 0 is left
            // as it is. Callers pass the second entry of i_hole_sizes converted to metres, so each
            // optimisation starts from that size. The list length never changes, so Count is zero
            // only for an empty input. An exception stops the update part-way, but the list is
            // still returned.
            try
            {
                foreach (C_PipeCalcNode pcn in EPL)
                {
                    if (pcn.TYPE == NodeType.N_SENSOR_FA100) continue;
                    for (int i = pcn.TYPE == NodeType.N_FITTING_T ? 1 : 0;
                        i < pcn.df_fori.Count();
                        i++)
                    {
                        if (!pcn.is_is_sens[i]) continue;
                        pcn.df_fori[i] = dia;
                    }
                }

                return EPL;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return EPL;
        }

        /// <summary>
        /// Esegue il test del tempo.
        /// </summary>
        /// <param name="best"> Albero da fare il test</param>
        /// <param name="from"> iterazione da</param>
        /// <param name="to">iterazione a</param>
        /// <returns></returns>
        public C_PipeCalcTree GET_TestTime(C_PipeCalcTree best, int from, int to)
        {
            // Calculates the tree twice around a test node and returns the second result after
            // RESET_Hole. result is a clone taken before any change and serves as the fallback. If
            // the second GET_CalcTree returns null, the RESET_Hole call on it throws, and the
            // outer handler logs the exception and returns result. A null best throws here, before
            // any handler.
            C_PipeCalcTree result = best.CloneMe();
            try
            {
                // Clone the tree        
                result = best.CloneMe();
                best.RESET_Hole();
                try
                {
                    best = this.GET_CalcTree(best, from, to);

                    if (best != null)
                    {
                        // After a successful first calculation the test node is set with -1.
                        best.SET_TempNodeToTest(-1);
                    }
                    else
                    {
                        // When the first calculation fails, an untouched clone replaces best and
                        // SET_TempNodeToTest(0) is applied instead.
                        best = result.CloneMe();
                        best.SET_TempNodeToTest(0);
                    }

                    // The second calculation runs with hole sizes zeroed by SET_HoleSizeToZero.
                    best.SET_HoleSizeToZero();
                    best = this.GET_CalcTree(best, from, to);

                }
                catch (Exception e)
                {
                    logger.Error("Error in tree calculation: " + e.Message);
                    // An exception in either calculation restores a clone of the original and goes
                    // straight to RESET_Hole.
                    best = result.CloneMe(); // ripristina in caso di errore
                }
                best.RESET_Hole();
                return best;
            }
            catch (Exception ex)
            {
                logger.Error("Unexpected error: " + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Ottimizza la soluzione
        /// </summary>
        /// <returns>Ritorna l'albero</returns>
        public C_PipeCalcTree GET_FlowBest()
        {
            // Searches for hole diameters on both detector branches that meet the fan curve's flow
            // window at some rpm, the balance target and the maximum transport time. Starting from
            // the second hole size, it recalculates the tree repeatedly and enlarges holes one
            // step along i_hole_sizes: the lowest-flow holes when flow or balance falls short, the
            // slowest hole when time is too long. When no rpm succeeds, the accuracy window passed
            // to GET_CalcTree moves up one level, until end_to passes 10 or continueRun is
            // cleared.
            try
            {
                //resetto il nodo di test se e' presente
                if (this._RAM_CALCOLO.current_Tree.GET_Contains_TestNode())
                    this._RAM_CALCOLO.current_Tree.SET_TestNodeToZero();
                // ricevo l'albero del calcolo  post-order

                C_PipeCalcTree PreTree = this.GET_TreeByList();

                //imposto il tempo massimo
                double[] max_time = new double[]
                {
                    new U_TreeParams(this._RAM_CALCOLO.current_Sensor.Get_Class(0)).MAXTIME,
                    new U_TreeParams(this._RAM_CALCOLO.current_Sensor.Get_Class(1)).MAXTIME
                };

                //imposto il bilanciamento
                double[] BALANCE = new double[]
                {
                    PipeFunction.GET_BALANCE(this._RAM_CALCOLO.current_Tree.GET_Hole_Number(this._RAM_CALCOLO.current_Tree.root.next[0]),
                        this._RAM_CALCOLO.current_Sensor.Get_Class(0)),
                    PipeFunction.GET_BALANCE(this._RAM_CALCOLO.current_Tree.GET_Hole_Number(this._RAM_CALCOLO.current_Tree.root.next[1]),
                        this._RAM_CALCOLO.current_Sensor.Get_Class(1))
                };

                // closeTree stays null until a calculation succeeds, and then holds the
                // CompareTree winner. final_tree stays null until all limits hold on both
                // branches.
                C_PipeCalcTree closeTree = null;
                C_PipeCalcTree final_tree = null;

                // backup is the tree restored when GET_CalcTree returns null, and it is refreshed
                // before every enlargement.
                C_PipeCalcTree backup = PreTree.CloneMe();

                List<C_PipeCalcNode> kje = new List<C_PipeCalcNode>();

                // The first window of starting-pressure levels is [0, i_accuracy). Each pass of
                // the do loop that finds no passing tree moves it to [end_to, end_to + 1).
                int start_from = 0;
                int end_to = this._RAM_GLOBALE.i_accuracy;
                bool final = false;
                //faccio migliaia di iterazioni
                do
                {
                    // Fan speeds are tried in the order of i_rpms. Each one sets s_currentRPM,
                    // which GET_CalcFlow reads, and its own flow window from the min and max
                    // curves.
                    foreach (double rpm in this._RAM_CALCOLO.current_Sensor.i_rpms)
                    {
                        if(final)
                            break;
                        
                        //enter from the current class

                        double current_Flow_min =
                            this._RAM_CALCOLO.current_Sensor.i_min_curve.GET_Value(rpm);
                        double current_Flow_max =
                            this._RAM_CALCOLO.current_Sensor.i_max_curve.GET_Value(rpm);
                        // The cast drops any fractional part of the rpm.
                        this._RAM_CALCOLO.current_Sensor.s_currentRPM = (int)rpm;

                        //test se ho da cambiare diametri
                        //----------------------------------------------------------------------------------
                        //     imposto i fori  <se il diametro di un foro della stessa testa != di10>
                        //----------------------------------------------------------------------------------
                        List<C_PipeCalcNode> range_death = GET_SameDiaTree(PreTree.GET_Node_Preorder_List(),
                            Math.Round(this._RAM_GLOBALE.i_hole_sizes[1] * 0.001, 4));


                        
                        
                        //--------------------------------
                        //  O inizio elaborazione
                        //--------------------------------
                        PreTree = this.GET_CalcTree(PreTree, start_from, end_to);

                        // GET_SameDiaTree returns the list it was given, so this exit is taken
                        // only when the preorder list was empty, and it returns the calculated
                        // tree, possibly null.
                        if (range_death.Count == 0)
                            return PreTree;

                        // A failed calculation restores the last backup and moves on to the next
                        // rpm.
                        if (PreTree == null)
                        {
                            PreTree = backup.CloneMe();
                        }
                        else
                        {
                            // The first successful tree seeds closeTree; after that, CompareTree
                            // chooses between the new tree and the best so far using BALANCE and
                            // max_time.
                            if (closeTree == null) closeTree = PreTree.CloneMe();
                            //--------------------------------
                            //  confronto il nuovo con il vecchio
                            //--------------------------------
                            closeTree = PipeFunction.CompareTree(PreTree, closeTree, BALANCE, max_time).CloneMe();
                            //-----

                            //--------
                            //modficio i fori
                            //-----------
                            int iccc = 0;
                            // ok_sens[m] becomes true when branch m has nothing left to change.
                            // The loop ends when both are true or after 100 rounds.
                            bool[] ok_sens = new bool[2] { false, false };
                            while ((!ok_sens[0] || !ok_sens[1]) && iccc < 100)
                            {
                                // Clearing continueRun from outside stops the search, and the best
                                // tree so far is returned marked as not valid.
                                if(!this._RAM_CALCOLO.continueRun)
                                {
                                    Console.Out.WriteLine("Find Near");
                                    
                                    
                                    
                                    closeTree.is_valid = false;


                                    return closeTree;
                                }
                                    
                                iccc++;

                                for (int m = 0; m < 2; m++)
                                {
                                    // A missing branch is skipped and keeps its current ok_sens
                                    // value.
                                    if (PreTree.root.next[m] != null)
                                    {
                                        // GET_Node_Info fills the branch's i_total_flow,
                                        // i_closeness and i_max_time entries, which the tests
                                        // below read.
                                        PreTree.GET_Node_Info(this._RAM_CALCOLO.current_Sensor.Get_Class(m),
                                            PreTree.root.next[m], m);

                                        // When the flow is below the window or the balance is
                                        // below target, the lowest-flow holes of this branch are
                                        // enlarged.
                                        if (PreTree.i_total_flow[m] < current_Flow_min ||
                                            PreTree.i_closeness[m] < BALANCE[m])
                                        {
                                            // bv starts at the branch total and drops to the
                                            // smallest positive flow among holes that can still
                                            // grow: flex-cap holes under 0.008 m, and other holes
                                            // not yet at the largest listed size (sizes are in mm,
                                            // diameters in m).
                                            double bv = PreTree.i_total_flow[m];
                                            //di quella classe sono a posto quindi
                                            foreach (C_PipeCalcNode n2 in PreTree.GET_Node_Preorder_List(PreTree.root
                                                .next[m]))
                                            {
                                                for (int o = 0; o < n2.ns_numero_sensori; o++)
                                                {
                                                    if (!n2.is_is_sens[o]) continue;
                                                    if ((n2.TYPE == NodeType.N_FLEX_CAP &&
                                                         n2.df_fori[o] < 0.008) ||
                                                        (n2.TYPE != NodeType.N_FLEX_CAP && n2.df_fori[o] !=
                                                            this._RAM_GLOBALE.i_hole_sizes.Last() / 1000))
                                                        // Se non ho la portata nulla
                                                        if (n2.mf_portata_foro[o] > 0)
                                                        {
                                                            bv = Math.Min(bv, n2.mf_portata_foro[o]);
                                                        }
                                                }
                                            }

                                            // The branch counts as done unless some sensing hole
                                            // is still below its top size.
                                            ok_sens[m] = true;
                                            foreach (C_PipeCalcNode n2 in PreTree.GET_Node_Preorder_List(
                                                PreTree.root.next[m]))
                                            {

                                                for (int o = 0; o < n2.ns_numero_sensori; o++)
                                                {
                                                    if (!n2.is_is_sens[o]) continue;

                                                    //Indice della lista dei fori:
                                                    int indexO = this._RAM_GLOBALE.i_hole_sizes.ToList()
                                                        .IndexOf(Math.Round(n2.df_fori[o] * 1000, 4));
                                                    // A rigid hole stops at the last size and a flex-cap
                                                    // hole at the second-to-last. A diameter not found
                                                    // in the list gives index -1, so the next size is
                                                    // the first entry.
                                                    if (n2.TYPE != NodeType.N_FLEX_CAP &&
                                                        indexO >= this._RAM_GLOBALE.i_hole_sizes.Length - 1)
                                                        continue;
                                                    if (n2.TYPE == NodeType.N_FLEX_CAP &&
                                                        indexO == this._RAM_GLOBALE.i_hole_sizes.Length - 2)
                                                        continue;

                                                    ok_sens[m] = false;
                                                    // Flows are compared at two decimals, so several
                                                    // holes with nearly equal lowest flow grow together;
                                                    // for example, 1.234 and 1.2349 both round to 1.23
                                                    // and match a bv of 1.231.
                                                    if (Math.Round(n2.mf_portata_foro[o], 2) == Math.Round(bv, 2))
                                                    {
                                                        n2.df_fori[o] =
                                                            Math.Round(this._RAM_GLOBALE.i_hole_sizes[indexO + 1] * 0.001, 4);
                                                    }
                                                }
                                            }

                                            // The tree is saved before recalculation so that a
                                            // failed calculation can be undone.
                                            backup = PreTree.CloneMe();
                                            PreTree = this.GET_CalcTree(PreTree, start_from, end_to);
                                            if (PreTree == null)
                                            {
                                                // After a failed calculation the saved tree is
                                                // restored, and every sensing hole in the branch
                                                // that can still grow is enlarged one step, so the
                                                // next round calculates a larger layout.
                                                PreTree = backup.CloneMe();
                                                ok_sens[m] = true;
                                                foreach (C_PipeCalcNode test2 in PreTree.GET_Node_Preorder_List(
                                                    PreTree.root
                                                        .next[m]))
                                                {
                                                    for (int o = 0; o < test2.ns_numero_sensori; o++)
                                                    {
                                                        if (!test2.is_is_sens[o]) continue;
                                                        int indexO = this._RAM_GLOBALE.i_hole_sizes.ToList()
                                                            .IndexOf(Math.Round(test2.df_fori[o] * 1000, 4));
                                                        //Ho raggiunto forse una soluzione ChE non posso aumentare piu di cosi.
                                                        if (test2.TYPE != NodeType.N_FLEX_CAP &&
                                                            indexO >= this._RAM_GLOBALE.i_hole_sizes.Length - 1)
                                                            continue;
                                                        if (test2.TYPE == NodeType.N_FLEX_CAP &&
                                                            indexO >= this._RAM_GLOBALE.i_hole_sizes.Length - 2)
                                                            continue;

                                                            ok_sens[m] = false;

                                                            test2.df_fori[o] =
                                                                Math.Round(this._RAM_GLOBALE.i_hole_sizes[indexO + 1] * 0.001,
                                                                    4);
                                                        
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A successful recalculation competes with the best
                                                // tree so far.
                                                closeTree = PipeFunction.CompareTree(PreTree, closeTree, BALANCE,
                                                    max_time).CloneMe();
                                            }
                                        }
                                        else
                                        {
                                            // Flow and balance hold, so only the transport time
                                            // may still need work.
                                            ok_sens[m] = true;
                                            if (PreTree.i_max_time[m] > max_time[m])
                                            {
                                                // min_time ends as the largest transport time among
                                                // holes that carry flow and can still grow, and
                                                // idmin as that hole's ID. Example: times of 12, 30
                                                // and 25 pick the 30 hole.
                                                Guid idmin = Guid.Empty;
                                                double min_time = 0;
                                                foreach (C_PipeCalcNode n2 in PreTree.GET_Node_Preorder_List(
                                                    PreTree.root.next[m]))
                                                {
                                                    for (int o = 0; o < n2.ns_numero_sensori; o++)
                                                    {
                                                        if (!n2.is_is_sens[o]) continue;

                                                        if ((n2.TYPE == NodeType.N_FLEX_CAP &&
                                                             n2.df_fori[o] < 0.008) ||
                                                            (n2.TYPE != NodeType.N_FLEX_CAP && n2.df_fori[o] !=
                                                                this._RAM_GLOBALE.i_hole_sizes.Last() / 1000))
                                                            if (n2.mf_portata_foro[o] > 0 &&
                                                                (min_time < n2.tt_tempo_trasporto[o] ||
                                                                 idmin == Guid.Empty))
                                                            {
                                                                min_time = Math.Max(min_time,
                                                                    n2.tt_tempo_trasporto[o]);
                                                                idmin = n2.id_fori[o];
                                                            }
                                                    }
                                                }

                                                foreach (C_PipeCalcNode n2 in PreTree.GET_Node_Preorder_List(
                                                    PreTree.root.next[m]))
                                                {
                                                    for (int o = 0; o < n2.ns_numero_sensori; o++)
                                                    {
                                                        int indexO2 = this._RAM_GLOBALE.i_hole_sizes.ToList()
                                                            .IndexOf(Math.Round(n2.df_fori[o] * 1000, 4));
                                                        // Only the hole whose ID equals idmin grows one
                                                        // size, and the branch is then marked as not done.
                                                        if (n2.id_fori[o] == idmin)
                                                        {
                                                            n2.df_fori[o] =
                                                                Math.Round(this._RAM_GLOBALE.i_hole_sizes[indexO2 + 1] * 0.001,
                                                                    4);
                                                            ok_sens[m] = false;
                                                        }
                                                    }
                                                }

                                                // Same save, recalculate and restore sequence as in
                                                // the flow case above.
                                                backup = PreTree.CloneMe();
                                                PreTree = this.GET_CalcTree(PreTree, start_from, end_to);
                                                if (PreTree == null)
                                                {
                                                    PreTree = backup.CloneMe();
                                                    ok_sens[m] = true;
                                                    foreach (C_PipeCalcNode test2 in PreTree.GET_Node_Preorder_List(
                                                        PreTree.root
                                                            .next[m]))
                                                    {
                                                        for (int o = 0; o < test2.ns_numero_sensori; o++)
                                                        {
                                                            if (!test2.is_is_sens[o]) continue;
                                                            int indexO = this._RAM_GLOBALE.i_hole_sizes.ToList()
                                                                .IndexOf(Math.Round(test2.df_fori[o] * 1000, 4));
                                                            //Ho raggiunto forse una soluzione ChE non posso aumentare piu di cosi.
                                                            if (test2.TYPE != NodeType.N_FLEX_CAP &&
                                                                indexO >= this._RAM_GLOBALE.i_hole_sizes.Length - 1)
                                                                continue;
                                                            if (test2.TYPE == NodeType.N_FLEX_CAP &&
                                                                indexO == this._RAM_GLOBALE.i_hole_sizes.Length - 2)
                                                                continue;

                                                            ok_sens[m] = false;
                                                            test2.df_fori[o] =
                                                                Math.Round(this._RAM_GLOBALE.i_hole_sizes[indexO + 1] * 0.001,
                                                                    4);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    closeTree = PipeFunction.CompareTree(PreTree, closeTree, BALANCE,
                                                        max_time).CloneMe();
                                                }
                                            }
                                        }
                                    }
                                }


                                // final is true only when, for both branch indices, total flow
                                // lies within [min, max], closeness reaches BALANCE and the
                                // maximum time is within max_time.
                                final = true;
                                for (int nc = 0; nc < 2; nc++)
                                {
                                    if (PreTree.i_total_flow[nc] < current_Flow_min ||
                                        PreTree.i_closeness[nc] < BALANCE[nc]
                                        || PreTree.i_max_time[nc] > max_time[nc] ||
                                        PreTree.i_total_flow[nc] > current_Flow_max)
                                    {
                                        final = false;
                                    }
                                }

                                // Each passing tree is kept as final_tree, and then the target is
                                // tightened one step: in Flow mode the balance target rises by 1
                                // until it exceeds 100, otherwise the time limit drops by 1 until
                                // it is negative. The while loop continues against the stricter
                                // target, so final_tree ends as the last tree that passed.
                                if (final)
                                {
                                    final_tree = PreTree.CloneMe();
                                    if (this._RAM_CALCOLO.currentAction == CalcType.Flow)
                                    {
                                        BALANCE[0] = BALANCE[0] + 1;
                                        BALANCE[1] = BALANCE[1] + 1;
                                        ok_sens[0] = BALANCE[0] > 100;
                                        ok_sens[1] = BALANCE[1] > 100;
                                    }
                                    else
                                    {
                                        max_time[0] = max_time[0] - 1;
                                        max_time[1] = max_time[1] - 1;
                                        ok_sens[0] = max_time[0] < 0;
                                        ok_sens[1] = max_time[1] < 0;
                                    }
                                }
                            }

                            // Once a passing tree exists, the rpm loop stops, and the do loop
                            // stops right after.
                            if (final_tree != null)
                            {
                                break;
                            }
                        }
                    }

                    if (final_tree != null)
                    {
                        break;
                    }


                    // No passing tree at any rpm, so the accuracy window shifts up one level and
                    // the search is retried.
                    start_from = end_to;
                    end_to++;
                } while (end_to <= 10 && this._RAM_CALCOLO.continueRun); //Miliardi di miliardi di iterazioni

                //Se iterazione va bene
                if (final_tree != null)
                {
                    Console.Out.WriteLine("Find Best");
                    final_tree.is_valid = true;
                    
                    // The passing tree is recalculated with the last window before it is returned.
                    // With a test node present, GET_TestTime does this around the test node
                    // instead.
                    if (this._RAM_CALCOLO.current_Tree.GET_Contains_TestNode())
                        return(GET_TestTime(final_tree, start_from, end_to));
                    else
                        return (GET_CalcTree(final_tree, start_from, end_to));
                }

                //se iterazione non va bene
                if (closeTree != null)
                {
                    // Without a passing tree, the closest tree found is recalculated and returned.
                    Console.Out.WriteLine("Find Near");
                    closeTree.is_valid = true;

                    if (this._RAM_CALCOLO.current_Tree.GET_Contains_TestNode())
                        return (GET_TestTime(closeTree, start_from, end_to));
                    else
                        return (GET_CalcTree(closeTree, start_from, end_to));
                }


            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }

            // null means no tree was ever calculated, or an exception was logged.
            return null;
        }

        /// <summary>
        /// Calcola la portata migliore per 2 sensori
        /// </summary>
        /// <param name="sensorindex"> Sensore da calocalre</param>
        /// <returns> albero calcolato</returns>

        public C_PipeCalcTree GET_FlowBestSingle(int sensorindex = 0)
        {
            // Same search as GET_FlowBest, but with one scalar target taken from the class and
            // branch of sensorindex. The flow test uses the total of both branches, the balance
            // and time tests use the largest closeness and time, and each enlargement changes a
            // single hole. end_res ends the inner loop, and finale records that all limits held.
            try
            {

                //imposto il tempo massimo
                double max_time = new U_TreeParams(this._RAM_CALCOLO.current_Sensor.Get_Class(sensorindex)).MAXTIME;

                //imposto il bilanciamento
                double BALANCE =
                    PipeFunction.GET_BALANCE(
                        this._RAM_CALCOLO.current_Tree.GET_Hole_Number(this._RAM_CALCOLO.current_Tree.root.next[sensorindex]),
                        this._RAM_CALCOLO.current_Sensor.Get_Class(sensorindex));

                //resetto il nodo di test se e' presente
                if (this._RAM_CALCOLO.current_Tree.GET_Contains_TestNode())
                    this._RAM_CALCOLO.current_Tree.SET_TestNodeToZero();


                // w is the working tree, and whyme is the fallback restored when GET_CalcTree
                // returns null.
                C_PipeCalcTree w = this.GET_TreeByList();


                C_PipeCalcTree closeTree = null;
                C_PipeCalcTree whyme = w.CloneMe();
                List<C_PipeCalcNode> kje = new List<C_PipeCalcNode>();

                bool finale = false;
                int start_from = 0;
                int end_to = this._RAM_GLOBALE.i_accuracy;

                //faccio migliaia di iterazioni
                do
                {
                    // Each rpm value is truncated to int before the curves are read.
                    foreach (int rpm in this._RAM_CALCOLO.current_Sensor.i_rpms.Select(v => (int)v))
                    {
                        double double_flow_min =
                            this._RAM_CALCOLO.current_Sensor.i_min_curve.GET_Value(rpm);
                        double double_flow_max =
                            this._RAM_CALCOLO.current_Sensor.i_max_curve.GET_Value(rpm);
                        // Checked after the flow window is read, so a finished search leaves the
                        // rpm loop at the next value.
                        if (finale)
                            break;

                        this._RAM_CALCOLO.current_Sensor.s_currentRPM = rpm;
                        //test se ho da cambiare diametri
                        //----------------------------------------------------------------------------------
                        //     imposto i fori  <se il diametro di un foro della stessa testa != di10>
                        //----------------------------------------------------------------------------------
                        List<C_PipeCalcNode> range_death = GET_SameDiaTree(w.GET_Node_Preorder_List(),
                            Math.Round(this._RAM_GLOBALE.i_hole_sizes[1] * 0.001, 4));


                        w = this.GET_CalcTree(w, start_from, end_to);

                        // As in GET_FlowBest, this exit is reachable only when the preorder list
                        // was empty.
                        if (range_death.Count == 0)
                            return w;


                        if (w == null)
                        {
                            w = whyme.CloneMe();
                        }
                        else
                        {
                            if (closeTree == null) closeTree = w.CloneMe();
                            // The last argument to CompareTree is 1 when w.i_n_hole[0] is 0 and 0
                            // otherwise; the enlargement branch below passes -1.
                            closeTree = PipeFunction
                                .CompareTree(w, closeTree, BALANCE, max_time, w.i_n_hole[0] == 0 ? 1 : 0).CloneMe();

                            bool end_res = false;
                            // Repeats until no further change is possible, a passing tree sets the
                            // end, or continueRun is cleared; there is no round limit here.
                            while (!end_res)
                            {
                                if(!this._RAM_CALCOLO.continueRun)
                                {
                                    Console.Out.WriteLine("Find Near");


                                    
                                    closeTree.is_valid = false;




                                    return closeTree;
                                }

                                //Aggiorno i dati del nodo se esiste
                                for (int m = 0; m < 2; m++)
                                {
                                    // Node info is refreshed for each branch present in the shared
                                    // current tree, each time starting from w.root.
                                    if (this._RAM_CALCOLO.current_Tree.root.next[m] != null)
                                        w.GET_Node_Info(this._RAM_CALCOLO.current_Sensor.Get_Class(m), w.root, m);
                                }

                                // A total flow of both branches below the window, or a best
                                // closeness below target, selects the lowest-flow hole.
                                if (w.GET_Total(w.i_total_flow) < double_flow_min ||
                                    w.GET_Max(w.i_closeness) < BALANCE)
                                {
                                    Guid idmin = Guid.Empty;
                                    // bv starts at the total of both branches and idmin starts
                                    // empty, so the first eligible hole with positive flow is
                                    // taken, and later holes replace it only with a strictly lower
                                    // flow. Flex-cap holes qualify below the second-to-last size,
                                    // other holes below the last size.
                                    double bv = w.i_total_flow[0] + w.i_total_flow[1];
                                    //di quella classe sono a posto quindi
                                    foreach (C_PipeCalcNode n2 in w.GET_Node_Preorder_List(null))
                                    {
                                        for (int o = 0; o < n2.ns_numero_sensori; o++)
                                        {
                                            if (!n2.is_is_sens[o]) continue;
                                            if ((n2.TYPE == NodeType.N_FLEX_CAP &&
                                                 n2.df_fori[o] < this._RAM_GLOBALE.i_hole_sizes[this._RAM_GLOBALE.i_hole_sizes.Length - 2] /
                                                 1000) ||
                                                (n2.TYPE != NodeType.N_FLEX_CAP && n2.df_fori[o] !=
                                                    this._RAM_GLOBALE.i_hole_sizes.Last() / 1000))
                                                // Se non ho la portata nulla
                                                if (n2.mf_portata_foro[o] > 0)
                                                {
                                                    if ((bv > n2.mf_portata_foro[o]) || idmin == Guid.Empty)
                                                    {
                                                        bv = Math.Min(bv, n2.mf_portata_foro[o]);
                                                        idmin = n2.id_fori[o];
                                                    }
                                                }
                                        }
                                    }

                                    // Enlarges only the hole idmin, by one size.
                                    foreach (C_PipeCalcNode test2 in w.GET_Node_Preorder_List(null))
                                    {
                                        end_res = true;
                                        for (int o = 0; o < test2.ns_numero_sensori; o++)
                                        {
                                            if (!test2.is_is_sens[o]) continue;
                                            int indexO = this._RAM_GLOBALE.i_hole_sizes.ToList().IndexOf(Math.Round(test2.df_fori[o] * 1000, 4));
                                            if (test2.TYPE != NodeType.N_FLEX_CAP &&
                                                indexO >= this._RAM_GLOBALE.i_hole_sizes.Length - 1)
                                                continue;
                                            if (test2.TYPE == NodeType.N_FLEX_CAP &&
                                                indexO >= this._RAM_GLOBALE.i_hole_sizes.Length - 2)
                                                continue;
                                            end_res = false;
                                            if (idmin == test2.id_fori[o])
                                            {
                                                Console.WriteLine("Hole " + o + " dia " + test2.df_fori[o] + " => " +
                                                                  this._RAM_GLOBALE.i_hole_sizes[indexO + 1]);
                                                test2.df_fori[o] =
                                                    Math.Round(this._RAM_GLOBALE.i_hole_sizes[indexO + 1] * 0.001, 4);
                                            }

                                            Console.WriteLine("Hole " + o + " dia " + test2.df_fori[o]);
                                        }

                                        // This assignment runs last for every node and overrides
                                        // the values set above, so after the loop end_res is true
                                        // only when no hole was chosen.
                                        end_res = idmin == Guid.Empty;
                                    }

                                    // The tree is saved before recalculation so that a failed
                                    // calculation can be undone.
                                    whyme = w.CloneMe();
                                    w = this.GET_CalcTree(w, start_from, end_to);
                                    // On a failed calculation the saved tree is restored and every
                                    // sensing hole that can still grow is enlarged one step;
                                    // end_res stays false while any hole grew.
                                    if (w == null)
                                    {
                                        w = whyme.CloneMe();
                                        end_res = true;
                                        foreach (C_PipeCalcNode test2 in w.GET_Node_Preorder_List(null))
                                        {
                                            for (int o = 0; o < test2.ns_numero_sensori; o++)
                                            {
                                                if (!test2.is_is_sens[o]) continue;
                                                try
                                                {
                                                    int index = this._RAM_GLOBALE.i_hole_sizes.ToList()
                                                        .IndexOf(Math.Round(test2.df_fori[o] * 1000, 4));
                                                    //Ho raggiunto forse una soluzione ChE non posso aumentare piu di cosi.
                                                    if ((test2.TYPE != NodeType.N_FLEX_CAP &&
                                                         index >= this._RAM_GLOBALE.i_hole_sizes.Length - 1) ||
                                                        (test2.TYPE == NodeType.N_FLEX_CAP &&
                                                         index >= this._RAM_GLOBALE.i_hole_sizes.Length - 2)) continue;

                                                    end_res = false;
                                                    test2.df_fori[o] =
                                                        Math.Round(this._RAM_GLOBALE.i_hole_sizes[index + 1] * 0.001, 4);
                                                }
                                                catch (Exception ec)
                                                {
                                                    logger.Error(ec.Message);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        closeTree = PipeFunction.CompareTree(w, closeTree, BALANCE, max_time, -1)
                                            .CloneMe();
                                    }
                                }
                                else
                                {
                                    // Flow and balance are met, so end_res is true unless the time
                                    // check below enlarges a hole.
                                    end_res = true;
                                    if (w.GET_Max(w.i_max_time) > max_time)
                                    {
                                        Guid idmin = Guid.Empty;
                                        double min_time = 0;
                                        foreach (C_PipeCalcNode n2 in w.GET_Node_Preorder_List(null))
                                        {
                                            for (int o = 0; o < n2.ns_numero_sensori; o++)
                                            {
                                                if (!n2.is_is_sens[o]) continue;

                                                // The candidate is the hole with the largest
                                                // transport time among those with positive flow that
                                                // can still grow; with no candidate, idmin stays
                                                // empty.
                                                if ((n2.TYPE != NodeType.N_FLEX_CAP &&
                                                     n2.df_fori[o] < this._RAM_GLOBALE.i_hole_sizes.Last() / 1000 &&
                                                     n2.mf_portata_foro[o] > 0)
                                                    || (n2.TYPE == NodeType.N_FLEX_CAP && n2.df_fori[o] <
                                                        this._RAM_GLOBALE.i_hole_sizes[this._RAM_GLOBALE.i_hole_sizes.Length - 2] / 1000 &&
                                                        n2.mf_portata_foro[o] > 0))
                                                    if (min_time < n2.tt_tempo_trasporto[o])
                                                    {
                                                        min_time = Math.Max(min_time, n2.tt_tempo_trasporto[o]);
                                                        idmin = n2.id_fori[o];
                                                    }
                                            }
                                        }

                                        foreach (C_PipeCalcNode n2 in w.GET_Node_Preorder_List(null))
                                        {
                                            for (int o = 0; o < n2.ns_numero_sensori; o++)
                                            {
                                                int indexO =
                                                    this._RAM_GLOBALE.i_hole_sizes.ToList()
                                                        .IndexOf(Math.Round(n2.df_fori[o] * 1000, 4));
                                                if (n2.id_fori[o] == idmin)
                                                {
                                                    Console.WriteLine("Hole " + o + " dia " + n2.df_fori[o] + " => " +
                                                                      this._RAM_GLOBALE.i_hole_sizes[indexO + 1]);

                                                    n2.df_fori[o] =
                                                        Math.Round(this._RAM_GLOBALE.i_hole_sizes[indexO + 1] * 0.001, 4);
                                                    end_res = false;
                                                }

                                                Console.WriteLine("Hole " + o + " dia " + n2.df_fori[o]);
                                            }
                                        }

                                        whyme = w.CloneMe();
                                        w = this.GET_CalcTree(w, start_from, end_to);
                                        // Restores and enlarges as above, except that here
                                        // flex-cap holes may also grow up to the last size.
                                        if (w == null)
                                        {
                                            w = whyme.CloneMe();
                                            end_res = true;
                                            foreach (C_PipeCalcNode test2 in w.GET_Node_Preorder_List(null))
                                            {
                                                for (int o = 0; o < test2.ns_numero_sensori; o++)
                                                {
                                                    if (!test2.is_is_sens[o]) continue;
                                                    int index = this._RAM_GLOBALE.i_hole_sizes.ToList()
                                                        .IndexOf(Math.Round(test2.df_fori[o] * 1000, 4));
                                                    //Ho raggiunto forse una soluzione ChE non posso aumentare piu di cosi.
                                                    if (index == this._RAM_GLOBALE.i_hole_sizes.Length - 1) continue;
                                                    end_res = false;
                                                    test2.df_fori[o] =
                                                        Math.Round(this._RAM_GLOBALE.i_hole_sizes[index + 1] * 0.001, 4);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            closeTree = PipeFunction.CompareTree(w, closeTree, BALANCE, max_time,
                                                w.i_n_hole[0] == 0 ? 1 : 0).CloneMe();
                                        }
                                    }
                                    else if (w.GET_Total(w.i_total_flow) < double_flow_max)
                                    {
                                        // All limits hold and the total flow is below the window's
                                        // upper bound, so the tree is kept as closeTree and the
                                        // target is tightened as in GET_FlowBest; end_res ends the
                                        // loop once the target passes its bound.
                                        closeTree = w.CloneMe();
                                        finale = true;
                                        if (this._RAM_CALCOLO.currentAction == CalcType.Flow)
                                        {
                                            BALANCE = BALANCE + 1;
                                            end_res = BALANCE > 100;
                                        }
                                        else
                                        {
                                            max_time = max_time - 1;
                                            end_res = max_time < 0;
                                        }
                                    }
                                }
                            }

                            if (finale)
                                break;
                        }
                    }

                    if (finale)
                        break;

                    start_from = end_to;
                    end_to++;
                } while (end_to <= 10 && this._RAM_CALCOLO.continueRun);

                // closeTree here is the tree kept when the limits last held, or a later
                // CompareTree winner; it is recalculated before return.
                if (finale)
                {
                    Console.Out.WriteLine("Find Best");
                    closeTree.is_valid = true;
                    if (this._RAM_CALCOLO.current_Tree.GET_Contains_TestNode())
                        return GET_TestTime(closeTree, start_from, end_to);
                    else
                        return w = GET_CalcTree(closeTree, start_from, end_to);
                }
                else
                {
                    if (closeTree != null)
                    {
                        Console.Out.WriteLine("Find Near");
                        closeTree.is_valid = true;


                        if (this._RAM_CALCOLO.current_Tree.GET_Contains_TestNode())
                            return (GET_TestTime(closeTree, start_from, end_to));
                        else
                            return w = (GET_CalcTree(closeTree, start_from, end_to));
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }

            // null means no tree was calculated, or an exception was logged.
            return null;
        }

        /// <summary>
        /// Esegue Calcola l'albero invocando solo il metodo get_calctree.
        /// </summary>
        /// <returns></returns>
        public C_PipeCalcTree GET_FlowManual()
        {
            // Calculates the current hole layout without changing any diameter.
            try
            {
                //resetto il nodo di test se e' presente
                if (this._RAM_CALCOLO.current_Tree.GET_Contains_TestNode())
                    this._RAM_CALCOLO.current_Tree.SET_TestNodeToZero();

                // ricevo l'albero
                C_PipeCalcTree w = this.GET_TreeByList();
                int start_from = 0;
                int end_to = this._RAM_GLOBALE.i_accuracy;


                //calcolo l'albero
                w = this.GET_CalcTree(w, start_from, end_to);

                //Eccezioni
                while (w == null)
                {
                    // After a failed calculation w is null, so a new tree is built from the node
                    // list, and the window moves up one level. The search stops once end_to
                    // reaches 10, so w can still be null at the end.
                    w = this.GET_TreeByList();
                    start_from = end_to;
                    end_to++;


                    w = this.GET_CalcTree(w, start_from, end_to);

                    if (end_to >= 10)
                        break;
                }


                // With a test node present, GET_TestTime recalculates around it. A null w makes
                // its first CloneMe throw; that exception is logged here and null is returned.
                if (this._RAM_CALCOLO.current_Tree.GET_Contains_TestNode())
                    return GET_TestTime(w, start_from, end_to);
                else
                    return w;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Calcola la portata nell'albero del ventilatore
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        private C_PipeCalcTree GET_CalcTree(C_PipeCalcTree tree, int from, int to)
        {
            // Tries starting pressure factors init in a fixed order until GET_CalcFlow converges.
            // It returns the tree with node info filled, or null when every attempt fails, the
            // list is empty or continueRun is cleared. Each level i in [from, to) tries the 2^i
            // midpoints of a grid on (0, 1) and then init = 1. The level sweep repeats (to / 2) +
            // 1 times with learning_rate halved after each, all of it twice: with force_lambda
            // false, then true. After total failure, force_lambda stays true and learning_rate is
            // 1.
            try
            {
                R_Sensor current = this._RAM_CALCOLO.current_Sensor;
                // RHO is recomputed from the current sensor on every call, so a change to the
                // sensor's temperature or pressure between calls takes effect here.
                this.SET_rho(current.i_T_temperature, current.i_Pa_pressure);

                List<C_PipeCalcNode> EPL = tree.GET_Node_Preorder_List();

                if (EPL.Count == 0)
                    return null;

                // Interazioni sulla funzione CALCFLOW
                this._RAM_CALCOLO.force_lambda = false;
                // Each call starts from the sharp laminar/turbulent switch and the full step.
                this._RAM_CALCOLO.learning_rate = 1;
                bool result;
                for (int gg = 0; gg < 2; gg++)
                {
                    // Example: to = 4 gives 3 rounds, with learning rates 1, 0.5 and 0.25.
                    for (int g = 0; g < (to / 2) + 1; g++)
                    {
                        for (int i = from; i < to; i++)
                        {
                            // For i = 2, j runs 3, 2, 1, 0, giving init 0.625, 0.375, 0.875 and
                            // 0.125, and then j = -1 gives 1. For i = 0 the order is 0.5 then 1.
                            for (int j = ((int)Math.Pow(2, i)) - 1; j >= -1; j--)
                            {
                                double init = 1;
                                if (j != -1)
                                {
                                    int I1 = 0;

                                    // Calcolo forte
                                    I1 = j % 2 == 0 ? j / 2 : (int)(Math.Pow(2, i) - 1 - j / 2);
                                    
                                    // Equals (2*I1 + 1) / 2^(i+1), an odd multiple of 2^(-i-1).
                                    // The even/odd mapping of j to I1 visits every such multiple
                                    // in (0, 1) exactly once per level.
                                    init = Math.Pow(2, -i -1) + Math.Pow(2, -i) * (I1);
                                    
                                }

                                // Clears isCalc on every node so that the readiness check in
                                // GET_CalcFlow's first pass sees only nodes computed in this
                                // attempt.
                                tree.SET_All_Is_Calc(false);




                                // Checked before each attempt, so clearing continueRun stops the
                                // search within one GET_CalcFlow call.
                                if(!this._RAM_CALCOLO.continueRun)
                                    return null;



                                result = this.GET_CalcFlow(init, EPL);
                                // A later success overwrites the status 2 left by earlier failed
                                // attempts.
                                this._RAM_CALCOLO.current_Sensor.i_calc_status = result ? 1 : 2; // <= now we are setting the state of the current sensor via RAM_Calcolo
                                if (result)
                                {
                                    Console.WriteLine("FIND:" + init);
                                    for (int lk = 0; lk < PipeStatic.MAX_NUM_DETECTOR; lk++)
                                    {
                                        if (this._RAM_CALCOLO.current_Tree.root.next[lk] != null)
                                        {
                                            // When both branches exist in the shared tree, each
                                            // branch's info comes from its own subtree; with only
                                            // one branch, the whole tree from the root is used.
                                            C_PipeCalcNode root = this._RAM_CALCOLO.current_Tree.root.next[0] == null ||
                                                                  this._RAM_CALCOLO.current_Tree.root.next[1] == null
                                                ? tree.root
                                                : tree.root.next[lk];

                                            // Fills the per-branch totals, closeness and times
                                            // that the optimisers read after this returns.
                                            tree.GET_Node_Info(this._RAM_CALCOLO.current_Sensor.Get_Class(lk), root, lk);
                                        }
                                    }

                                    return tree;
                                }
                            }
                        }

                        // Uses smaller steps in the next round of the same init values.
                        this._RAM_CALCOLO.learning_rate = this._RAM_CALCOLO.learning_rate * 0.5;
                    }

                    // Second pass: full step again, with laminar and turbulent friction averaged.
                    this._RAM_CALCOLO.learning_rate = 1;
                    this._RAM_CALCOLO.force_lambda = true;
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }

            // null after an exception or when no attempt converged.
            return null;
        }
    }
}
