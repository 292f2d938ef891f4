using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Component;

namespace QuareMex.Camera2D
{
    public partial class Camera2DManager
    {
        /// <summary>
        /// Area margine minimo o massimo rispetto la zona a cui 
        /// la camera non può controllare o entrarci comprendendo anche le distanze maggiori da margine a margine.
        /// </summary>
        public Camera2DManager(TipoCamera tipocamera, AreaGame areaSpace, 
            float marginCuscinettoCameraHorizontal, float marginCameraHorizontal, float marginCameraHorizontal2, float marginCameraHorizontal3, 
            float marginCuscinettoCameraVertical, float marginCameraVertical, float marginCameraVertical2, float marginCameraVertical3)
            : this(tipocamera, areaSpace, marginCuscinettoCameraHorizontal, marginCameraHorizontal, marginCameraHorizontal2, marginCameraHorizontal3, marginCuscinettoCameraVertical, marginCameraVertical, marginCameraVertical2, marginCameraVertical3,
            0f, 0f, 0f, 0f ,0f, 0f)
        {
        }
                
        public SpeedCamera SpeedCamera;
        /// <summary>
        /// attivando l'opzione scegli di aumentare o diminuire lo zoom 
        /// in modo tale da eliminare margini di output.
        /// </summary>
        public bool DisableCheckAreaSpace;

        /// <summary>
        /// Area margine minimo o massimo rispetto la zona a cui 
        /// la camera non può controllare o entrarci comprendendo anche le distanze maggiori da margine a margine.
        /// </summary>
        public bool DisabilitaMarginTop;
        /// <summary>
        /// Area margine minimo o massimo rispetto la zona a cui 
        /// la camera non può controllare o entrarci comprendendo anche le distanze maggiori da margine a margine.
        /// </summary>
        public bool DisabilitaMarginRight;
        /// <summary>
        /// Area margine minimo o massimo rispetto la zona a cui 
        /// la camera non può controllare o entrarci comprendendo anche le distanze maggiori da margine a margine.
        /// </summary>
        public bool DisabilitaMarginBottom;
        /// <summary>
        /// Area margine minimo o massimo rispetto la zona a cui 
        /// la camera non può controllare o entrarci comprendendo anche le distanze maggiori da margine a margine.
        /// </summary>
        public bool DisabilitaMarginLeft;
        
        /// <summary>
        /// Tipo di camera.
        /// 1) camera fissata sulla zona d'area margini
        /// di un ammontare massimo aggiuntivo parlando degli estremi dell'oggetto praticamente.
        /// 2) camera fissata sulla zona d'area margini
        /// minimo *compensato sui bordi di un limite minimo di sicurezza*
        /// a cui degli oggetti devono stare in continuità dentro quella determinata area di spazio
        /// altrimenti triggera un qualcosa.
        /// </summary>
        private TipoCamera TipoCamera;
        /// <summary>
        /// Margine della camera per zoom in orizzontale.
        /// </summary>
        private float MarginCameraHorizontalForZoomIn;
        /// <summary>
        /// Margine della camera per zoom in orizzontale.
        /// </summary>
        private float MarginCameraHorizontalForZoomOut;
        /// <summary>
        /// Margine della camera per zoom in orizzontale.
        /// </summary>
        private float MarginCameraHorizontalForZoomOut2;
        /// <summary>
        /// Margine della camera per zoom in verticale.
        /// </summary>
        private float MarginCameraVerticalForZoomIn;
        /// <summary>
        /// Margine della camera per zoom in verticale.
        /// </summary>
        private float MarginCameraVerticalForZoomOut;
        /// <summary>
        /// Margine della camera per zoom in verticale.
        /// </summary>
        private float MarginCameraVerticalForZoomOut2;
        /// <summary>
        /// Margine di cuscinetto della camera per i bordi orizzontali.
        /// </summary>
        private float MarginCuscinettoCameraHorizontal;
        /// <summary>
        /// Margine di cuscinetto della camera per i bordi verticali.
        /// </summary>
        private float MarginCuscinettoCameraVertical;
        /// <summary>
        /// Margine della camera per i primi bordi orizzontali.
        /// </summary>
        private float MarginCameraHorizontal;
        /// <summary>
        /// Margine della camera per i primi bordi verticali.
        /// </summary>
        private float MarginCameraVertical;
        /// <summary>
        /// Margine della camera per i secondi bordi orizzontali.
        /// </summary>
        private float MarginCameraHorizontal2;
        /// <summary>
        /// Margine della camera per i secondi bordi verticali.
        /// </summary>
        private float MarginCameraVertical2;
        /// <summary>
        /// Margine della camera per i terzi bordi orizzontali.
        /// </summary>
        private float MarginCameraHorizontal3;
        /// <summary>
        /// Margine della camera per i terzi bordi verticali.
        /// </summary>
        private float MarginCameraVertical3;
        /// <summary>
        /// Proprietà per l'impostazione dei margini effettivi top dell'area del gioco.
        /// </summary>
        private float UpViewportWorld;
        /// <summary>
        /// Proprietà per l'impostazione dei margini effettivi bottom dell'area del gioco.
        /// </summary>
        private float BottomViewportWorld;
        /// <summary>
        /// Proprietà per l'impostazione dei margini effettivi right dell'area del gioco.
        /// </summary>
        private float RightViewportWorld;
        /// <summary>
        /// Proprietà per l'impostazione dei margini effettivi left dell'area del gioco.
        /// </summary>
        private float LeftViewportWorld;
        /// <summary>
        /// Variabile contatore dei punti fuori dell'area margine.
        /// </summary>
        private int CountPointOutMargins;
        /// <summary>
        /// Variabile contatore dei punti fuori dell'area margine 
        /// solamente zoomin.
        /// </summary>
        private int CountPointOutMarginsZoomIn;
        /// <summary>
        /// Variabile contatore dei punti fuori dell'area margine 
        /// zoom out 1 o zoom out 2.
        /// </summary>
        private int CountPointOutMarginsZoomOut;
        /// <summary>
        /// Variabile contatore dei punti fuori dell'area margine 
        /// zoom out 1 o zoom out 2.
        /// </summary>
        private int CountPointOutMarginsZoomOut2;
        #region Point1
        /// <summary>
        /// Per-point state for up to four tracked points. p1..p4 map to positions[0]..positions[3],
        /// and any later entries are never examined.
        /// </summary>
        private TipoMargineSforato p1Top;
        private TipoMargineSforato p1Bot;
        private TipoMargineSforato p1Rig;
        private TipoMargineSforato p1Lef;
        private TipoMargineZoomSforato p1TopZoom;
        private TipoMargineZoomSforato p1BotZoom;
        private TipoMargineZoomSforato p1RigZoom;
        private TipoMargineZoomSforato p1LefZoom;
        /// <summary>
        /// p1..p4 are shared by UpdateMargins and UpdateMarginsZoom, so they hold the result of
        /// whichever of the two ran last.
        /// </summary>
        private bool p1;
        /// <summary>
        /// The cuscinetto flags are passed by ref and are never reset here. Their value carries
        /// over from the previous call for the same point and side.
        /// </summary>
        private bool p1AttivaCuscinettoTop;
        private bool p1AttivaCuscinettoBottom;
        private bool p1AttivaCuscinettoLeft;
        private bool p1AttivaCuscinettoRight;
        #endregion
        #region Point2
        private TipoMargineSforato p2Top;
        private TipoMargineSforato p2Bot;
        private TipoMargineSforato p2Rig;
        private TipoMargineSforato p2Lef;
        private TipoMargineZoomSforato p2TopZoom;
        private TipoMargineZoomSforato p2BotZoom;
        private TipoMargineZoomSforato p2RigZoom;
        private TipoMargineZoomSforato p2LefZoom;
        private bool p2;
        private bool p2AttivaCuscinettoTop;
        private bool p2AttivaCuscinettoBottom;
        private bool p2AttivaCuscinettoLeft;
        private bool p2AttivaCuscinettoRight;
        #endregion
        #region Point3
        private TipoMargineSforato p3Top;
        private TipoMargineSforato p3Bot;
        private TipoMargineSforato p3Rig;
        private TipoMargineSforato p3Lef;
        private TipoMargineZoomSforato p3TopZoom;
        private TipoMargineZoomSforato p3BotZoom;
        private TipoMargineZoomSforato p3RigZoom;
        private TipoMargineZoomSforato p3LefZoom;
        private bool p3;
        private bool p3AttivaCuscinettoTop;
        private bool p3AttivaCuscinettoBottom;
        private bool p3AttivaCuscinettoLeft;
        private bool p3AttivaCuscinettoRight;
        #endregion
        #region Point4
        private TipoMargineSforato p4Top;
        private TipoMargineSforato p4Bot;
        private TipoMargineSforato p4Rig;
        private TipoMargineSforato p4Lef;
        private TipoMargineZoomSforato p4TopZoom;
        private TipoMargineZoomSforato p4BotZoom;
        private TipoMargineZoomSforato p4RigZoom;
        private TipoMargineZoomSforato p4LefZoom;
        private bool p4;
        private bool p4AttivaCuscinettoTop;
        private bool p4AttivaCuscinettoBottom;
        private bool p4AttivaCuscinettoLeft;
        private bool p4AttivaCuscinettoRight;
        #endregion
        /// <summary>
        /// Metodo per posizionare l'area del gioco ed i relativi 
        /// bounds della forza che opera sulla camera sempre in allineamento
        /// che il personaggio stia dentro lo schermo.
        /// </summary>
        private void ArrangeViewAreaAndCamera(Vector2 position)
        {
            // Convenience overload that passes Nessuno for all four sides.
            ArrangeViewAreaAndCamera(position, TipoMargineSforato.Nessuno, TipoMargineSforato.Nessuno, 
                TipoMargineSforato.Nessuno, TipoMargineSforato.Nessuno);
        }
        /// <summary>
        /// Metodo per verificare se le posizioni da controllare hanno sforato l'area margine.
        /// </summary>
        /// <param name="positions">Posizioni da controllare.</param>
        private void UpdateMargins(Vector2[] positions)
        {
            // Runs before the per-point checks, which read the four *ViewportWorld edges.
            RefreshViewPort();

            // The count and every side result are cleared each call. A point absent from this
            // call's array therefore reports Nessuno, not its old value.
            CountPointOutMargins = 0;
            #region Point1
            p1Top = TipoMargineSforato.Nessuno;
            p1Bot = TipoMargineSforato.Nessuno;
            p1Rig = TipoMargineSforato.Nessuno;
            p1Lef = TipoMargineSforato.Nessuno;
            p1 = false;
            #endregion
            #region Point2
            p2Top = TipoMargineSforato.Nessuno;
            p2Bot = TipoMargineSforato.Nessuno;
            p2Rig = TipoMargineSforato.Nessuno;
            p2Lef = TipoMargineSforato.Nessuno;
            p2 = false;
            #endregion
            #region Point3
            p3Top = TipoMargineSforato.Nessuno;
            p3Bot = TipoMargineSforato.Nessuno;
            p3Rig = TipoMargineSforato.Nessuno;
            p3Lef = TipoMargineSforato.Nessuno;
            p3 = false;
            #endregion
            #region Point4
            p4Top = TipoMargineSforato.Nessuno;
            p4Bot = TipoMargineSforato.Nessuno;
            p4Rig = TipoMargineSforato.Nessuno;
            p4Lef = TipoMargineSforato.Nessuno;
            p4 = false;
            #endregion
            // An empty array leaves all four points at Nessuno and the count at 0. A null array
            // throws at positions.Length.
            if (positions.Length >= 1)
            {
                // A disabled side is never tested, so that side stays Nessuno for every point.
                if (!DisabilitaMarginRight)
                {
                    p1Rig = AreaViewRightOltrepassata(positions[0], ref p1AttivaCuscinettoRight);
                }
                if (!DisabilitaMarginLeft)
                {
                    p1Lef = AreaViewLeftOltrepassata(positions[0], ref p1AttivaCuscinettoLeft);
                }
                if (!DisabilitaMarginTop)
                {
                    p1Top = AreaViewTopOltrepassata(positions[0], ref p1AttivaCuscinettoTop);
                }
                if (!DisabilitaMarginBottom)
                {
                    p1Bot = AreaViewBottomOltrepassata(positions[0], ref p1AttivaCuscinettoBottom);
                }


                // A point is flagged if any one of its sides reports something other than Nessuno.
                p1 = p1Top != TipoMargineSforato.Nessuno || p1Rig != TipoMargineSforato.Nessuno || p1Bot != TipoMargineSforato.Nessuno || p1Lef != TipoMargineSforato.Nessuno;
            }
            if (positions.Length >= 2)
            {
                // Points 2–4 test the sides in a different order from point 1. Each side writes
                // only its own result and its own cuscinetto flag, so the order does not change
                // the outcome.
                if (!DisabilitaMarginTop) p2Top = AreaViewTopOltrepassata(positions[1], ref p2AttivaCuscinettoTop);
                if (!DisabilitaMarginRight) p2Rig = AreaViewRightOltrepassata(positions[1], ref p2AttivaCuscinettoRight);
                if (!DisabilitaMarginBottom) p2Bot = AreaViewBottomOltrepassata(positions[1], ref p2AttivaCuscinettoBottom);
                if (!DisabilitaMarginLeft) p2Lef = AreaViewLeftOltrepassata(positions[1], ref p2AttivaCuscinettoLeft);
                
                p2 = p2Top != TipoMargineSforato.Nessuno || p2Rig != TipoMargineSforato.Nessuno || p2Bot != TipoMargineSforato.Nessuno || p2Lef != TipoMargineSforato.Nessuno;
            }
            if (positions.Length >= 3)
            {
                if (!DisabilitaMarginTop) p3Top = AreaViewTopOltrepassata(positions[2], ref p3AttivaCuscinettoTop);
                if (!DisabilitaMarginRight) p3Rig = AreaViewRightOltrepassata(positions[2], ref p3AttivaCuscinettoRight);
                if (!DisabilitaMarginBottom) p3Bot = AreaViewBottomOltrepassata(positions[2], ref p3AttivaCuscinettoBottom);
                if (!DisabilitaMarginLeft) p3Lef = AreaViewLeftOltrepassata(positions[2], ref p3AttivaCuscinettoLeft);
                
                p3 = p3Top != TipoMargineSforato.Nessuno || p3Rig != TipoMargineSforato.Nessuno || p3Bot != TipoMargineSforato.Nessuno || p3Lef != TipoMargineSforato.Nessuno;
            }
            if (positions.Length >= 4)
            {
                if (!DisabilitaMarginTop) p4Top = AreaViewTopOltrepassata(positions[3], ref p4AttivaCuscinettoTop);
                if (!DisabilitaMarginRight) p4Rig = AreaViewRightOltrepassata(positions[3], ref p4AttivaCuscinettoRight);
                if (!DisabilitaMarginBottom) p4Bot = AreaViewBottomOltrepassata(positions[3], ref p4AttivaCuscinettoBottom);
                if (!DisabilitaMarginLeft) p4Lef = AreaViewLeftOltrepassata(positions[3], ref p4AttivaCuscinettoLeft);                

                p4 = p4Top != TipoMargineSforato.Nessuno || p4Rig != TipoMargineSforato.Nessuno || p4Bot != TipoMargineSforato.Nessuno || p4Lef != TipoMargineSforato.Nessuno;
            }
            // The count is the number of points (0–4) outside at least one side, not the number of
            // sides crossed. A point past both top and right adds 1.
            if (p1)
            {
                CountPointOutMargins++;
            }
            if (p2)
            {
                CountPointOutMargins++;
            }
            if (p3)
            {
                CountPointOutMargins++;
            }
            if (p4)
            {
                CountPointOutMargins++;
            }
        }
        /// <summary>
        /// Classifies each point against the zoom bands and counts the points in the requested
        /// kind. The Disabilita* switches are not consulted here, so all four sides are always
        /// tested.
        /// </summary>
        private void UpdateMarginsZoom(Vector2[] positions, TipoMargineZoomSforato tipoMargineZoomSforato)
        {
            // Must precede the band checks, since ZoomMargin* compare against the *ViewportWorld
            // edges.
            RefreshViewPort();

            // Only the counters of the requested kind are reset. The other counters keep their
            // previous values. A kind other than ZoomIn or ZoomOut resets nothing and counts
            // nothing.
            if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomIn)
            {
                CountPointOutMarginsZoomIn = 0;
            }
            else if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomOut)
            {
                // ZoomOut resets both out-counters, because a point may land in either one below.
                CountPointOutMarginsZoomOut = 0;
                CountPointOutMarginsZoomOut2 = 0;
            }
            #region Point1
            p1TopZoom = TipoMargineZoomSforato.Nessuno;
            p1BotZoom = TipoMargineZoomSforato.Nessuno;
            p1RigZoom = TipoMargineZoomSforato.Nessuno;
            p1LefZoom = TipoMargineZoomSforato.Nessuno;
            p1 = false;
            #endregion
            #region Point2
            p2TopZoom = TipoMargineZoomSforato.Nessuno;
            p2BotZoom = TipoMargineZoomSforato.Nessuno;
            p2RigZoom = TipoMargineZoomSforato.Nessuno;
            p2LefZoom = TipoMargineZoomSforato.Nessuno;
            p2 = false;
            #endregion
            #region Point3
            p3TopZoom = TipoMargineZoomSforato.Nessuno;
            p3BotZoom = TipoMargineZoomSforato.Nessuno;
            p3RigZoom = TipoMargineZoomSforato.Nessuno;
            p3LefZoom = TipoMargineZoomSforato.Nessuno;
            p3 = false;
            #endregion
            #region Point4
            p4TopZoom = TipoMargineZoomSforato.Nessuno;
            p4BotZoom = TipoMargineZoomSforato.Nessuno;
            p4RigZoom = TipoMargineZoomSforato.Nessuno;
            p4LefZoom = TipoMargineZoomSforato.Nessuno;
            p4 = false;
            #endregion
            if (positions.Length >= 1)
            {
                p1TopZoom = ZoomMarginTop(positions[0]);
                p1RigZoom = ZoomMarginRight(positions[0]);
                p1BotZoom = ZoomMarginBottom(positions[0]);
                p1LefZoom = ZoomMarginLeft(positions[0]);
                // In ZoomIn mode the flag is only set here. The counting is done after all four
                // points are classified.
                if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomIn)
                {
                    p1 = p1TopZoom == TipoMargineZoomSforato.ZoomIn || p1RigZoom == TipoMargineZoomSforato.ZoomIn || p1BotZoom == TipoMargineZoomSforato.ZoomIn || p1LefZoom == TipoMargineZoomSforato.ZoomIn;
                }
                else if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomOut)
                {
                    // ZoomOut is checked before ZoomOut2, so each point is counted in at most one
                    // of the two counters. A point with one side in ZoomOut and another in
                    // ZoomOut2 counts only as ZoomOut.
                    p1 = p1TopZoom == TipoMargineZoomSforato.ZoomOut || p1RigZoom == TipoMargineZoomSforato.ZoomOut || p1BotZoom == TipoMargineZoomSforato.ZoomOut || p1LefZoom == TipoMargineZoomSforato.ZoomOut;
                    if (p1)
                    {
                        CountPointOutMarginsZoomOut++;
                    }
                    else if(!p1)
                    {
                        // Reached only when no side is in ZoomOut. Here a single side in ZoomOut2
                        // is enough to count the point.
                        p1 = p1TopZoom == TipoMargineZoomSforato.ZoomOut2 || p1RigZoom == TipoMargineZoomSforato.ZoomOut2 || p1BotZoom == TipoMargineZoomSforato.ZoomOut2 || p1LefZoom == TipoMargineZoomSforato.ZoomOut2;
                        if (p1)
                        {
                            CountPointOutMarginsZoomOut2++;
                        }
                    }
                }                
            }
            if (positions.Length >= 2)
            {
                p2TopZoom = ZoomMarginTop(positions[1]);
                p2RigZoom = ZoomMarginRight(positions[1]);
                p2BotZoom = ZoomMarginBottom(positions[1]);
                p2LefZoom = ZoomMarginLeft(positions[1]);
                if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomIn)
                {
                    p2 = p2TopZoom == TipoMargineZoomSforato.ZoomIn || p2RigZoom == TipoMargineZoomSforato.ZoomIn || p2BotZoom == TipoMargineZoomSforato.ZoomIn || p2LefZoom == TipoMargineZoomSforato.ZoomIn;
                }
                else if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomOut)
                {
                    p2 = p2TopZoom == TipoMargineZoomSforato.ZoomOut || p2RigZoom == TipoMargineZoomSforato.ZoomOut || p2BotZoom == TipoMargineZoomSforato.ZoomOut || p2LefZoom == TipoMargineZoomSforato.ZoomOut;
                    if (p2)
                    {
                        CountPointOutMarginsZoomOut++;
                    }
                    else if (!p2)
                    {
                        p2 = p2TopZoom == TipoMargineZoomSforato.ZoomOut2 || p2RigZoom == TipoMargineZoomSforato.ZoomOut2 || p2BotZoom == TipoMargineZoomSforato.ZoomOut2 || p2LefZoom == TipoMargineZoomSforato.ZoomOut2;
                        if (p2)
                        {
                            CountPointOutMarginsZoomOut2++;
                        }
                    }
                }
            }
            if (positions.Length >= 3)
            {
                p3TopZoom = ZoomMarginTop(positions[2]);
                p3RigZoom = ZoomMarginRight(positions[2]);
                p3BotZoom = ZoomMarginBottom(positions[2]);
                p3LefZoom = ZoomMarginLeft(positions[2]);
                if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomIn)
                {
                    p3 = p3TopZoom == TipoMargineZoomSforato.ZoomIn || p3RigZoom == TipoMargineZoomSforato.ZoomIn || p3BotZoom == TipoMargineZoomSforato.ZoomIn || p3LefZoom == TipoMargineZoomSforato.ZoomIn;
                }
                else if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomOut)
                {
                    p3 = p3TopZoom == TipoMargineZoomSforato.ZoomOut || p3RigZoom == TipoMargineZoomSforato.ZoomOut || p3BotZoom == TipoMargineZoomSforato.ZoomOut || p3LefZoom == TipoMargineZoomSforato.ZoomOut;
                    if (p3)
                    {
                        CountPointOutMarginsZoomOut++;
                    }
                    else if (!p3)
                    {
                        p3 = p3TopZoom == TipoMargineZoomSforato.ZoomOut2 || p3RigZoom == TipoMargineZoomSforato.ZoomOut2 || p3BotZoom == TipoMargineZoomSforato.ZoomOut2 || p3LefZoom == TipoMargineZoomSforato.ZoomOut2;
                        if (p3)
                        {
                            CountPointOutMarginsZoomOut2++;
                        }
                    }
                }
            }
            if (positions.Length >= 4)
            {
                p4TopZoom = ZoomMarginTop(positions[3]);
                p4RigZoom = ZoomMarginRight(positions[3]);
                p4BotZoom = ZoomMarginBottom(positions[3]);
                p4LefZoom = ZoomMarginLeft(positions[3]);
                // This value stands only when the kind is neither ZoomIn nor ZoomOut. Both of
                // those branches overwrite it.
                p4 = p4TopZoom != TipoMargineZoomSforato.Nessuno || p4RigZoom != TipoMargineZoomSforato.Nessuno || p4BotZoom != TipoMargineZoomSforato.Nessuno || p4LefZoom != TipoMargineZoomSforato.Nessuno;
                if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomIn)
                {
                    p4 = p4TopZoom == TipoMargineZoomSforato.ZoomIn || p4RigZoom == TipoMargineZoomSforato.ZoomIn || p4BotZoom == TipoMargineZoomSforato.ZoomIn || p4LefZoom == TipoMargineZoomSforato.ZoomIn;
                }
                else if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomOut)
                {
                    p4 = p4TopZoom == TipoMargineZoomSforato.ZoomOut || p4RigZoom == TipoMargineZoomSforato.ZoomOut || p4BotZoom == TipoMargineZoomSforato.ZoomOut || p4LefZoom == TipoMargineZoomSforato.ZoomOut;
                    if (p4)
                    {
                        CountPointOutMarginsZoomOut++;
                    }
                    else if (!p4)
                    {
                        p4 = p4TopZoom == TipoMargineZoomSforato.ZoomOut2 || p4RigZoom == TipoMargineZoomSforato.ZoomOut2 || p4BotZoom == TipoMargineZoomSforato.ZoomOut2 || p4LefZoom == TipoMargineZoomSforato.ZoomOut2;
                        if (p4)
                        {
                            CountPointOutMarginsZoomOut2++;
                        }
                    }
                }
            }
            // ZoomIn counts only the points with at least one side exactly in the ZoomIn band. A
            // point whose sides fall only in ZoomOut or ZoomOut2 is not counted.
            if (tipoMargineZoomSforato == TipoMargineZoomSforato.ZoomIn)
            {
                if (p1)
                {
                    CountPointOutMarginsZoomIn++;
                }
                if (p2)
                {
                    CountPointOutMarginsZoomIn++;
                }
                if (p3)
                {
                    CountPointOutMarginsZoomIn++;
                }
                if (p4)
                {
                    CountPointOutMarginsZoomIn++;
                }
            }
        }
        /// <summary>
        /// Y grows upward here, so a point nears the top when its Y rises above UpViewportWorld
        /// minus a margin. Bands are tested from the edge inward, and the first match wins.
        /// </summary>
        private TipoMargineZoomSforato ZoomMarginTop(Vector2 p)
        {
            // Example with UpViewportWorld 10 and margins ZoomOut2 1, ZoomOut 2, ZoomIn 4. Y 9.5
            // gives ZoomOut2, 8.5 gives ZoomOut, 7 gives ZoomIn and 5 gives Nessuno. A point above
            // 10 also gives ZoomOut2.
            if (p.Y > UpViewportWorld - MarginCameraVerticalForZoomOut2)
            {
                // The bands nest only when ZoomOut2 < ZoomOut < ZoomIn. With other ordering an
                // inner band can never be returned.
                return TipoMargineZoomSforato.ZoomOut2;
            }
            else if (p.Y > UpViewportWorld - MarginCameraVerticalForZoomOut)
            {
                return TipoMargineZoomSforato.ZoomOut;
            }
            else if (p.Y > UpViewportWorld - MarginCameraVerticalForZoomIn)
            {
                return TipoMargineZoomSforato.ZoomIn;
            }
            return TipoMargineZoomSforato.Nessuno;
        }
        /// <summary>
        /// Mirror of ZoomMarginTop: the bottom edge is the lower Y, so the margins are added and
        /// the tests use &lt;. The comparisons are strict, so a point exactly on a band limit falls
        /// into the next band inward.
        /// </summary>
        private TipoMargineZoomSforato ZoomMarginBottom(Vector2 p)
        {
            if (p.Y < BottomViewportWorld + MarginCameraVerticalForZoomOut2)
            {
                return TipoMargineZoomSforato.ZoomOut2;
            }
            else if (p.Y < BottomViewportWorld + MarginCameraVerticalForZoomOut)
            {
                return TipoMargineZoomSforato.ZoomOut;
            }
            else if (p.Y < BottomViewportWorld + MarginCameraVerticalForZoomIn)
            {
                return TipoMargineZoomSforato.ZoomIn;
            }
            return TipoMargineZoomSforato.Nessuno;
        }
        /// <summary>
        /// Horizontal counterpart of ZoomMarginTop. A point nears the right edge as its X exceeds
        /// RightViewportWorld minus the margin, with the same band order and the same nesting rule.
        /// </summary>
        private TipoMargineZoomSforato ZoomMarginRight(Vector2 p)
        {
            if (p.X > RightViewportWorld - MarginCameraHorizontalForZoomOut2)
            {
                return TipoMargineZoomSforato.ZoomOut2;
            }
            else if (p.X > RightViewportWorld - MarginCameraHorizontalForZoomOut)
            {
                return TipoMargineZoomSforato.ZoomOut;
            }
            else if (p.X > RightViewportWorld - MarginCameraHorizontalForZoomIn)
            {
                return TipoMargineZoomSforato.ZoomIn;
            }
            return TipoMargineZoomSforato.Nessuno;
        }
        /// <summary>
        /// Mirror of ZoomMarginRight for the left edge, where the margins are added and the tests
        /// use &lt;.
        /// </summary>
        private TipoMargineZoomSforato ZoomMarginLeft(Vector2 p)
        {
            if (p.X < LeftViewportWorld + MarginCameraHorizontalForZoomOut2)
            {
                return TipoMargineZoomSforato.ZoomOut2;
            }
            else if (p.X < LeftViewportWorld + MarginCameraHorizontalForZoomOut)
            {
                return TipoMargineZoomSforato.ZoomOut;
            }
            else if (p.X < LeftViewportWorld + MarginCameraHorizontalForZoomIn)
            {
                return TipoMargineZoomSforato.ZoomIn;
            }
            return TipoMargineZoomSforato.Nessuno;
        }
    }
}
