/*
 * Keeps a list of ultrasonic scan descriptions (ivDataScan) for FPA128M equipment, builds scans of
 * three kinds, and turns a chosen scan into hardware channel settings. The three kinds are a
 * linear electronic sweep from a validated definition, a default angular scan, and a single
 * electronic equalisation scan. Scans enter through AddScan or LoadScan, which reject duplicates,
 * append to m_scan_list and then raise the equalisation, added and list-changed events in that
 * order; DeleteScan removes a scan and raises the matching events. ProgrammScan looks a scan up by
 * Guid, programs reception and then emission, and only then stores the scan in channel.DataScan.
 * Because both programming steps compare channel.DataScan with the incoming scan before that
 * store, they agree on whether to reuse the focal laws already loaded in the module. Event
 * handlers are added and removed with compare-and-swap loops, so concurrent subscriptions do not
 * lose each other.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.Analysis;
using mutKernel;
using System.Windows.Forms;
using ivKernel;

namespace ivF1
{
    /// <summary>
    /// F1 scan manager overriding the kernel manager's events and list operations; m_scan_list and
    /// ElectronicEqualisationScan are inherited, since this class does not declare them.
    /// </summary>
    public class ivF1ScanManager : ivKernel.ivScanManager
    {
        /// <summary>
        /// Thrown by ScanExist and LoadScan when a scan equal to one already listed, or with the
        /// same ScanId, is added or loaded.
        /// </summary>
        [Serializable]
        public class ivScanAlreadyAddedException : ApplicationException
        {
            public ivScanAlreadyAddedException() { }
            /// <summary>
            /// The message goes through string.Format, so any literal brace in it must be doubled,
            /// and args fill the {0}-style placeholders.
            /// </summary>
            public ivScanAlreadyAddedException(string format, params object[] args) : base(string.Format(format,args)) { }
            public ivScanAlreadyAddedException(string message) : base(message) { }
            public ivScanAlreadyAddedException(string message, Exception inner) : base(message, inner) { }
            /// <summary>
            /// Deserialization constructor needed for the [Serializable] attribute to work across
            /// remoting or binary serialization.
            /// </summary>
            protected ivScanAlreadyAddedException(
              System.Runtime.Serialization.SerializationInfo info,
              System.Runtime.Serialization.StreamingContext context)
                : base(info, context) { }
        }

        /// <summary>
        /// Parameters of a linear electronic sweep on a 128-element array, with elements numbered
        /// from 1; the constructor validates them and the explicit conversion to ivDataScan builds
        /// the full scan with elements renumbered from 0.
        /// </summary>
        public class ElectronicSweptDefinition
        {
          public string Name;
          
          public bool PulseEcho;

          public int NumberOfShots;

          /// <summary>
          /// 1-based element where the first shot's transmit aperture starts; shot i starts
          /// ElementStepTx * i elements later.
          /// </summary>
          public int InitialElementTx;
          public int InitialElementRx;

          /// <summary>
          /// Number of active elements per shot, at most 32, which matches the 32-entry focal-law
          /// arrays the conversion builds.
          /// </summary>
          public int ApertureTx;
          public int ApertureRx;

          public int ElementStepTx;
          public int ElementStepRx;

          /// <summary>
          /// Distance in x between consecutive shot positions; the conversion also multiplies it by
          /// 20 to get the focus depth.
          /// </summary>
          public double IncrementXmm;

          public double OffsetX;

          /// <summary>
          /// Copied into every delay of the reception focal law, while the emission focal law keeps
          /// zero delays.
          /// </summary>
          public double WedgeDelay;

          public ElectronicSweptDefinition(string name, bool pulseEcho, int numberOfShots,
                                           int initialElementTx, int initialElementRx, int apertureTx, int apertureRx, int elementStepTx, int elementStepRx,
                                           double incrementXmm,
                                           double offsetX, double wedgeDelay) 
          {
            // Checks run in order and the first failing one throws ArgumentException, so the
            // fields stay unassigned on any bad input.
            if (String.IsNullOrEmpty(name))
              throw new ArgumentException("Scan name is required");
            if ((numberOfShots < 1) || (numberOfShots > 4096))
              throw new ArgumentException("Number of shots must be between 1 and 4096");
            if ((initialElementTx < 1) || (initialElementTx > 128))
              throw new ArgumentException("Tx Initial element must be between 1 and 128");
            if ((apertureTx < 0) || (apertureTx > 32))
              throw new ArgumentException("Tx Aperture must be betwenn 1 and 32");
            // The expression is the last element touched by the last shot. For example, initial 1,
            // aperture 16, 10 shots and step 8 give 1 + 15 + 72 = 88, which passes; step 13 gives
            // 133, which throws. The lower bound catches negative steps that walk below element 1.
            if (initialElementTx + (apertureTx - 1) + (numberOfShots - 1) * elementStepTx > 128 || 
                initialElementTx + (apertureTx - 1) + (numberOfShots - 1) * elementStepTx < 1)
              throw new ArgumentException(
                "The Tx scan parameters overtake the limits. Check initial element, aperture, number of shots and element step");
            if ((initialElementRx < 1) || (initialElementRx > 128))
              throw new ArgumentException("Rx Initial element must be between 1 and 128");
            if ((apertureRx < 0) || (apertureRx > 32))
              throw new ArgumentException("Rx Aperture must be betwenn 1 and 32");
            // Same last-element bound as for Tx, applied to the receiving side with the same
            // number of shots.
            if (initialElementRx + (apertureRx - 1) + (numberOfShots - 1) * elementStepRx > 128 ||
                initialElementRx + (apertureRx - 1) + (numberOfShots - 1) * elementStepRx < 1)
              throw new ArgumentException(
                "The Rx scan parameters overtake the limits. Check initial element, aperture, number of shots and element step");
            // Only a negative value is rejected here; no upper limit is checked in code.
            if ((wedgeDelay < 0))
              throw new ArgumentException("The wedge delay musy be between 0 and 16000 us");

            // Fields are written only after every check has passed.
            this.Name = name;
            this.PulseEcho = pulseEcho;
            this.InitialElementTx = initialElementTx;
            this.InitialElementRx = initialElementRx;
            this.ApertureTx = apertureTx;
            this.ApertureRx = apertureRx;
            this.ElementStepTx = elementStepTx;
            this.ElementStepRx = elementStepRx;
            this.NumberOfShots = numberOfShots;
            this.IncrementXmm = incrementXmm;
            this.OffsetX = offsetX;
            this.WedgeDelay = wedgeDelay;
          }


        /// <summary>
        /// Single-shot form for one element each way: 1 shot, aperture 1, step 0 and increment 0,
        /// with the channel indices used directly as the 1-based initial elements.
        /// </summary>
        public ElectronicSweptDefinition(string name, bool pulseEcho, int fpa128MTxChannelIndex, int fpa128MRxChannelIndex, double offsetX, double wedgeDelay) :
            this(name, pulseEcho, 1, fpa128MTxChannelIndex, fpa128MRxChannelIndex, 1, 1, 0, 0, 0, offsetX, wedgeDelay)
        {
        }

          /// <summary>
          /// Form taking final elements instead of a shot count; getNumberOfShots derives the count
          /// before the main constructor runs its checks.
          /// </summary>
          public ElectronicSweptDefinition(string name, bool pulseEcho,
            int initialElementTx,
            int initialElementRx,
            int finalElementTx,
            int finalElementRx,
            int apertureTx,
            int apertureRx,
            int elementStepTx,
            int elementStepRx,
            double incrementXmm,
            double offsetX,
            double wedgeDelay) :
            this(name, pulseEcho,
            getNumberOfShots(initialElementTx, initialElementRx, finalElementTx, finalElementRx, apertureTx, apertureRx, elementStepTx, elementStepRx),
            initialElementTx, initialElementRx, apertureTx, apertureRx, elementStepTx, elementStepRx,
            incrementXmm,
            offsetX, wedgeDelay)
          { }

          /// <summary>
          /// Shots = (final - initial - aperture + 1) / step + 1, computed in double for both
          /// sides. For example, initial 1, final 64, aperture 16 and step 4 give 48 / 4 + 1 = 13;
          /// step 5 gives 10.6, which is not whole and throws.
          /// </summary>
          private static int getNumberOfShots(int initialElementTx, int initialElementRx, int finalElementTx, int finalElementRx, int apertureTx, int apertureRx, int elementStepTx, int elementStepRx)
          {
            double numberOfShootsTx = (finalElementTx - initialElementTx - apertureTx + 1.0) / (double)elementStepTx + 1;
            double numberOfShootsRx = (finalElementRx - initialElementRx - apertureRx + 1.0) / (double)elementStepRx + 1;
            // Both counts must be equal and whole (x % 1 == 0), or Tx and Rx would describe
            // different numbers of shots.
            if (numberOfShootsTx == numberOfShootsRx && 
                numberOfShootsTx % 1 == 0 &&
                numberOfShootsRx % 1 == 0)
              return (int)numberOfShootsTx;
            else
              throw new ArgumentException("Tx Final element and Rx Final element are not consistent with the rest of the parameters. Check initial element, final element, aperture and element step");
          }

          /// <summary>
          /// Builds a complete scan with fixed array, material, wedge and equipment data. It
          /// creates two focal laws, id 0 for emission and id 1 for reception, and one emission
          /// shot plus one reception shot per definition shot, each placed at OffsetX +
          /// IncrementXmm * i.
          /// </summary>
          public static explicit operator ivDataScan(ElectronicSweptDefinition definition)
          {
            ivKernel.ivDataScan scan = new ivKernel.ivDataScan();
            scan.Source = ivKernel.ivDataScan.ivDataScanSource.ScanGenerator;
            scan.CreatedByACQ = true;

            // Focus depth for every shot; for example, an increment of 0.5 gives 10. With the
            // single-shot constructor the increment is 0, so the focus coincides with the entry
            // point.
            double distanceEntryPointFocusPoint = definition.IncrementXmm * 20;
            // Scenario
            scan.Scenario = new ivKernel.ivDataScenario();
            scan.Scenario.Technique = definition.PulseEcho ?
              ivDataScenario.ivDataTechnique.PulseEcho : ivDataScenario.ivDataTechnique.PitchAndCatch;

            // Emitting Aperture
            scan.EmittingArray = new ivKernel.ivDataArray();
            scan.EmittingArray.Frequency = 5;
            scan.EmittingArray.NumberOfElements = 128;
            scan.EmittingArray.Type = ivKernel.ivDataArray.ivDataArrayType.Matrix;
            scan.EmittingArray.ElementChannelCorrespondance = new ivDataChannelElementCorrespondance(scan.EmittingArray.NumberOfElements);

            // Receiving Aperture
            scan.ReceivingArray = definition.PulseEcho ? scan.EmittingArray : new ivKernel.ivDataArray();
            scan.ReceivingArray.Frequency = 5;
            scan.ReceivingArray.NumberOfElements = 128;
            scan.ReceivingArray.Type = ivKernel.ivDataArray.ivDataArrayType.Matrix;
            scan.ReceivingArray.ElementChannelCorrespondance = new ivDataChannelElementCorrespondance(scan.ReceivingArray.NumberOfElements);

            // Material
            scan.Piece = new ivDataPiece();
            scan.Piece.LongitudinalSoundSpeed = 5300;   // m/s
            scan.Piece.TransversalSoundSpeed = 5300;   // m/s
            scan.Piece.ShearWaves = false;
            scan.Piece.Type = ivKernel.ivDataPiece.ivDataPieceType.Flat;

            // Wedges
            scan.EmittingWedge = new ivKernel.ivDataWedge();
            scan.EmittingWedge.LongitudinalSoundSpeed = 2750; // m/s
            scan.EmittingWedge.TransversalSoundSpeed = 2750;   // m/s

            // Same sharing rule as the arrays: in pulse-echo the receiving wedge is the emitting
            // wedge object.
            scan.ReceivingWedge = definition.PulseEcho ? scan.EmittingWedge : new ivDataWedge();
            scan.ReceivingWedge.LongitudinalSoundSpeed = 2750;  // m/s
            scan.ReceivingWedge.TransversalSoundSpeed = 2750; // m/s

            // Equioment
            scan.Equipment = new ivKernel.ivDataEquipment();
            scan.Equipment.Type = ivDataEquipment.ivDataEquipmentType.FPA128M;
            scan.Equipment.DelayStepRx = 1;   // ns
            scan.Equipment.DelayStepTx = 1;   // ns
            scan.Equipment.MaxActiveChannels = 32;
            scan.Equipment.NumberOfChannels = 128;
            scan.Equipment.MaxDDFLaws = 16;

            // Swept
            scan.Swept = new ivKernel.ivDataSwept();
            scan.Swept.Type = ivDataSwept.ivDataSweptType.Electronic;

            scan.Swept.DynamicFocusing = false;
            scan.Swept.NumberOfFocuses = 1;
            // Pass i = 0 builds the emission law from ApertureTx and pass i = 1 the reception law
            // from ApertureRx. In each, the first aperture entries of the 32 are active with
            // apodization 1, so an aperture of 0 leaves no active element.
            for (int i = 0; i < 2; i++)
            {
              ivKernel.ivDataFocalLaw focalLaw = new ivKernel.ivDataFocalLaw();
              focalLaw.Id = i;
              focalLaw.ApertureMask = new bool[32];
              focalLaw.Apodizations = new double[32];
              focalLaw.Delays = new double[32];
              for (int j = 0; j < 32; j++)
              {
                if (j < (i == 0 ? definition.ApertureTx : definition.ApertureRx))
                {
                  focalLaw.ApertureMask[j] = true;
                  focalLaw.Apodizations[j] = 1;
                }

                // Emission delays are all 0; reception delays are all WedgeDelay, which reception
                // programming later turns into a base delay.
                focalLaw.Delays[j] = i == 0 ? 0 : definition.WedgeDelay;
              }
              scan.Swept.AddFocalLaw(focalLaw);
            }

            scan.Swept.Emission = new ivKernel.ivDataEmission();
            // Converts the 1-based definition element to the 0-based numbering used by the scan.
            scan.Swept.Emission.FirstElement = definition.InitialElementTx - 1;
            scan.Swept.Emission.Step = definition.ElementStepTx;
            scan.Swept.Emission.Shots = new List<ivKernel.ivDataEmissionShot>();

            // Matrix3D is a value type, so each assignment below stores a copy, and resetting the
            // same variable for the next position leaves stored matrices untouched.
            System.Windows.Media.Media3D.Matrix3D matrix = new System.Windows.Media.Media3D.Matrix3D();
            for (int i = 0; i < definition.NumberOfShots; i++)
            {
              scan.Swept.Emission.Shots.Add(new ivKernel.ivDataEmissionShot());
              // The per-shot first element advances by the element step for each shot index.
              scan.Swept.Emission.Shots[i].FirstElement = definition.InitialElementTx - 1 + i * definition.ElementStepTx;
              scan.Swept.Emission.Shots[i].FocalLaw = scan.Swept.GetFocalLawById(0);
              scan.Swept.Emission.Shots[i].WedgeDelay = 0;
              // Aperture centre and entry point are a pure x translation; for example, offset 2
              // and increment 0.5 put shot 3 at x = 3.5.
              matrix.SetIdentity();
              matrix.Translate(new System.Windows.Media.Media3D.Vector3D(
                definition.OffsetX + 
                definition.IncrementXmm * i,
                0,
                0));
              scan.Swept.Emission.Shots[i].ApertureCenter = matrix;
              scan.Swept.Emission.Shots[i].EntryPoint = scan.Swept.Emission.Shots[i].ApertureCenter;
              matrix.SetIdentity();
              // Focus lies straight below the entry point at the fixed depth along z.
              matrix.Translate(new System.Windows.Media.Media3D.Vector3D(
                definition.OffsetX + 
                definition.IncrementXmm * i,
                0,
                distanceEntryPointFocusPoint));
              scan.Swept.Emission.Shots[i].FocusPosition = matrix;
            }

            scan.Swept.Reception = new ivKernel.ivDataReception();
            scan.Swept.Reception.FirstElement = definition.InitialElementRx - 1;
            scan.Swept.Reception.Step = definition.ElementStepRx;
            scan.Swept.Reception.Shots = new List<ivKernel.ivDataReceptionShot>();

            for (int i = 0; i < definition.NumberOfShots; i++)
            {
              scan.Swept.Reception.Shots.Add(new ivKernel.ivDataReceptionShot());
              scan.Swept.Reception.Shots[i].FirstElement = definition.InitialElementRx - 1 + i * definition.ElementStepRx;
              scan.Swept.Reception.Shots[i].WedgeDelay = 0;
              scan.Swept.Reception.Shots[i].ApertureCenterDelay = 0;

              // Two-level UT path tree: a root in the wedge at the origin facing +z with wedge
              // speeds, and one child in the piece at the shot's x with piece speeds.
              scan.Swept.Reception.Shots[i].UTPath = new ivKernel.ivDataUTPath();
              ivKernel.ivDataUTPath path = scan.Swept.Reception.Shots[i].UTPath;
              path.Delay = 0;
              path.ShearSoundSpeed = scan.ReceivingWedge.TransversalSoundSpeed;
              path.LongitudinalSoundSpeed = scan.ReceivingWedge.LongitudinalSoundSpeed;
              path.Orientation = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);
              path.Position = System.Windows.Media.Media3D.Matrix3D.Identity;

              path.Children.Add(new ivKernel.ivDataUTPath());
              path = path.Children[0];
              path.Delay = 0;
              path.ShearSoundSpeed = scan.Piece.TransversalSoundSpeed;
              path.LongitudinalSoundSpeed = scan.Piece.LongitudinalSoundSpeed;
              // The object initializer sets only the translation offsets of the default Matrix3D.
              path.Position = new System.Windows.Media.Media3D.Matrix3D() { OffsetX = definition.OffsetX + definition.IncrementXmm * i, OffsetY = 0, OffsetZ = 0 };
              path.Orientation = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);

              matrix = System.Windows.Media.Media3D.Matrix3D.Identity;
              matrix.Translate(new System.Windows.Media.Media3D.Vector3D(
                definition.OffsetX +
                definition.IncrementXmm * i,
                0,
                0));
              scan.Swept.Reception.Shots[i].ApertureCenter = matrix;
              scan.Swept.Reception.Shots[i].EntryPoint = scan.Swept.Reception.Shots[i].ApertureCenter;

              // One focalization point per shot using reception law id 1 with time of flight 16,
              // consistent with NumberOfFocuses = 1 and no dynamic focusing.
              scan.Swept.Reception.Shots[i].
                AddFocalizationPoint(new ivKernel.ivDataFocalizationPoint()
                {
                  FocalLaw = scan.Swept.GetFocalLawById(1),
                  TimeOfFlight = 16
                });


              matrix = System.Windows.Media.Media3D.Matrix3D.Identity;
              matrix.Translate(new System.Windows.Media.Media3D.Vector3D(
                definition.OffsetX +
                definition.IncrementXmm * i,
                0,
                distanceEntryPointFocusPoint));
              scan.Swept.Reception.Shots[i].FocalizationPoints[0].FocusPosition = matrix;
              // The application point is set to the same matrix as the focus position.
              scan.Swept.Reception.Shots[i].FocalizationPoints[0].ApplicationPoint = scan.Swept.Reception.Shots[i].FocalizationPoints[0].FocusPosition;
            }

            return scan;
          }

          /// <summary>
          /// Compares the element, aperture, step, shot-count, offset, wedge-delay and increment
          /// fields in turn and returns false at the first difference; Name and PulseEcho are not
          /// compared.
          /// </summary>
          public override bool Equals(object obj)
          {
            ElectronicSweptDefinition definition = obj as ElectronicSweptDefinition;
            if (definition == null)
              return false;

            if(!this.InitialElementTx.Equals(definition.InitialElementTx))
              return false;
            if (!this.InitialElementRx.Equals(definition.InitialElementRx))
              return false;
            if (!this.NumberOfShots.Equals(definition.NumberOfShots))
              return false;
            if (!this.ApertureTx.Equals(definition.ApertureTx))
              return false;
            if (!this.ApertureRx.Equals(definition.ApertureRx))
              return false;
            if (!this.ElementStepTx.Equals(definition.ElementStepTx))
              return false;
            if (!this.ElementStepRx.Equals(definition.ElementStepRx))
              return false;
            if (!this.OffsetX.Equals(definition.OffsetX))
              return false;
            if (!this.WedgeDelay.Equals(definition.WedgeDelay))
              return false;
            if (!this.IncrementXmm.Equals(definition.IncrementXmm))
              return false;
            return true;            
          }

          /// <summary>
          /// Combines every field with the 17/23 multiply-add pattern; a null or empty Name
          /// contributes 0, so it never calls GetHashCode on null.
          /// </summary>
          public override int GetHashCode()
          {

            int hash = 17;
            hash = hash * 23 + (String.IsNullOrEmpty(Name) ? 0 : Name.GetHashCode()); 
            hash = hash * 23 + PulseEcho.GetHashCode();
            hash = hash * 23 + NumberOfShots.GetHashCode();
            hash = hash * 23 + InitialElementTx.GetHashCode();
            hash = hash * 23 + InitialElementRx.GetHashCode();
            hash = hash * 23 + ApertureTx.GetHashCode();
            hash = hash * 23 + ApertureRx.GetHashCode();
            hash = hash * 23 + ElementStepTx.GetHashCode();
            hash = hash * 23 + ElementStepRx.GetHashCode();
            hash = hash * 23 + IncrementXmm.GetHashCode();
            hash = hash * 23 + OffsetX.GetHashCode();
            hash = hash * 23 + WedgeDelay.GetHashCode();
            return hash;

          }
        }

        #region Events
        /// <summary>
        /// Backing delegate for ScanAdded; AddScan and LoadScan invoke it after appending a scan.
        /// </summary>
        ivF1ScanDelegate scanAdded = null;
        /// <summary>
        /// Each accessor reads the current delegate, builds the combined or reduced list, and
        /// CompareExchange installs it only if the field still holds what was read. Otherwise the
        /// loop retries with the newer value, so concurrent add/remove calls never overwrite each
        /// other.
        /// </summary>
        public override event ivF1ScanDelegate ScanAdded 
        {
            add
            {
                ivF1ScanDelegate d = scanAdded, d1;

                do
                {
                    d1 = d;
                    ivF1ScanDelegate d2 = (ivF1ScanDelegate)Delegate.Combine(d1, value);
                    d = System.Threading.Interlocked.CompareExchange<ivF1ScanDelegate>(ref scanAdded, d2, d1);
                }
                while (d != d1);
            }
            remove
            {
                ivF1ScanDelegate d = scanAdded, d1;

                do
                {
                    d1 = d;
                    // Delegate.Remove returns the list unchanged when the handler is not in it, so
                    // removing an unknown handler ends after one pass.
                    ivF1ScanDelegate d2 = (ivF1ScanDelegate)Delegate.Remove(d1, value);
                    d = System.Threading.Interlocked.CompareExchange<ivF1ScanDelegate>(ref scanAdded, d2, d1);
                }
                while (d != d1);
            }
        }
        /// <summary>
        /// Backing delegate for ScanDeleted, raised by DeleteScan only when the scan was really in
        /// the list.
        /// </summary>
        ivF1ScanDelegate scanDeleted = null;
        public override event ivF1ScanDelegate ScanDeleted 
        {
            add
            {
                ivF1ScanDelegate d = scanDeleted, d1;

                do
                {
                    d1 = d;
                    ivF1ScanDelegate d2 = (ivF1ScanDelegate)Delegate.Combine(d1, value);
                    d = System.Threading.Interlocked.CompareExchange<ivF1ScanDelegate>(ref scanDeleted, d2, d1);
                }
                while (d != d1);
            }
            remove
            {
                ivF1ScanDelegate d = scanDeleted, d1;

                do
                {
                    d1 = d;
                    ivF1ScanDelegate d2 = (ivF1ScanDelegate)Delegate.Remove(d1, value);
                    d = System.Threading.Interlocked.CompareExchange<ivF1ScanDelegate>(ref scanDeleted, d2, d1);
                }
                while (d != d1);
            }
        }

        /// <summary>
        /// Backing delegate raised when the deleted scan was the current electronic equalisation
        /// scan, before the general deleted event.
        /// </summary>
        ivF1ScanDelegate equalisationScanDeleted = null;
        public override event ivF1ScanDelegate ElectronicEqualisationScanDeleted
        {
            add
            {
                ivF1ScanDelegate d = equalisationScanDeleted, d1;

                do
                {
                    d1 = d;
                    ivF1ScanDelegate d2 = (ivF1ScanDelegate)Delegate.Combine(d1, value);
                    d = System.Threading.Interlocked.CompareExchange<ivF1ScanDelegate>(ref equalisationScanDeleted, d2, d1);
                }
                while (d != d1);
            }
            remove
            {
                ivF1ScanDelegate d = equalisationScanDeleted, d1;

                do
                {
                    d1 = d;
                    ivF1ScanDelegate d2 = (ivF1ScanDelegate)Delegate.Remove(d1, value);
                    d = System.Threading.Interlocked.CompareExchange<ivF1ScanDelegate>(ref equalisationScanDeleted, d2, d1);
                }
                while (d != d1);
            }
        }

        /// <summary>
        /// Backing delegate raised when the added scan is the current electronic equalisation scan,
        /// before the general added event.
        /// </summary>
        ivF1ScanDelegate equalisationScanAdded = null;
        public override event ivF1ScanDelegate ElectronicEqualisationScanAdded
        {
            add
            {
                ivF1ScanDelegate d = equalisationScanAdded, d1;

                do
                {
                    d1 = d;
                    ivF1ScanDelegate d2 = (ivF1ScanDelegate)Delegate.Combine(d1, value);
                    d = System.Threading.Interlocked.CompareExchange<ivF1ScanDelegate>(ref equalisationScanAdded, d2, d1);
                }
                while (d != d1);
            }
            remove
            {
                ivF1ScanDelegate d = equalisationScanAdded, d1;

                do
                {
                    d1 = d;
                    ivF1ScanDelegate d2 = (ivF1ScanDelegate)Delegate.Remove(d1, value);
                    d = System.Threading.Interlocked.CompareExchange<ivF1ScanDelegate>(ref equalisationScanAdded, d2, d1);
                }
                while (d != d1);
            }
        }

        /// <summary>
        /// Backing delegate with no arguments, raised last after any add or remove.
        /// </summary>
        ivF1ScanListChangedDelegate scanListChanged = null;
        public override event ivF1ScanListChangedDelegate ScanListChanged 
        {
            add
            {
                ivF1ScanListChangedDelegate d = scanListChanged, d1;

                do
                {
                    d1 = d;
                    ivF1ScanListChangedDelegate d2 = (ivF1ScanListChangedDelegate)Delegate.Combine(d1, value);
                    d = System.Threading.Interlocked.CompareExchange<ivF1ScanListChangedDelegate>(ref scanListChanged, d2, d1);
                }
                while (d != d1);
            }
            remove
            {
                ivF1ScanListChangedDelegate d = scanListChanged, d1;

                do
                {
                    d1 = d;
                    ivF1ScanListChangedDelegate d2 = (ivF1ScanListChangedDelegate)Delegate.Remove(d1, value);
                    d = System.Threading.Interlocked.CompareExchange<ivF1ScanListChangedDelegate>(ref scanListChanged, d2, d1);
                }
                while (d != d1);
            }
        }
        #endregion


          /// <summary>
          /// Builds a pulse-echo angular scan on a 16-element array with a fixed origin, 0.6
          /// spacing and depth 15. It creates numberOfShots focal laws with every element active
          /// and five focalization points per reception shot, then adds the scan with duplicate
          /// errors enabled.
          /// </summary>
          public void CreateDefaultAngularScan(double initialAngle, double endAngle, int numberOfShots, int numberOfElements)
          {
              double xorigin = 0;
              double increment = 0.6;
              double distanceEntryPointFocusPoint = 15;
              double delta = (initialAngle - endAngle) / (numberOfShots - 1);

              // Five dynamic-focusing samples at times of flight 0, 500, 1000, 1500 and 2000; the
              // reception loop looks up focal-law ids 0 to 4, which exist only when numberOfShots
              // is at least 5.
              int numberOfSamples = 5;
              double[] timesOfFlight = new double[numberOfSamples];
              timesOfFlight = new double[numberOfSamples];
              timesOfFlight[0] = 0;
              timesOfFlight[1] = 500;
              timesOfFlight[2] = 1000;
              timesOfFlight[3] = 1500;
              timesOfFlight[4] = 2000;
              ivKernel.ivDataScan scan = new ivKernel.ivDataScan();
              scan.Source = ivKernel.ivDataScan.ivDataScanSource.ScanGenerator;
              scan.CreatedByACQ = true;

              // Scenario
              scan.Scenario = new ivKernel.ivDataScenario();
              scan.Scenario.Technique = ivDataScenario.ivDataTechnique.PulseEcho;

              // Emitting Aperture
              scan.EmittingArray = new ivKernel.ivDataArray();
              scan.EmittingArray.Frequency = 5;
              scan.EmittingArray.NumberOfElements = 16;
              scan.EmittingArray.Type = ivKernel.ivDataArray.ivDataArrayType.Matrix;
              scan.EmittingArray.ElementChannelCorrespondance = new ivDataChannelElementCorrespondance(scan.EmittingArray.NumberOfElements);

              // Receiving Aperture
              scan.ReceivingArray = scan.EmittingArray;

              // Material
              scan.Piece = new ivDataPiece();
              scan.Piece.LongitudinalSoundSpeed = 5300;   // m/s
              scan.Piece.TransversalSoundSpeed = 5300;   // m/s
              scan.Piece.ShearWaves = false;
              scan.Piece.Type = ivKernel.ivDataPiece.ivDataPieceType.Flat;

              // Wedges
              scan.EmittingWedge = new ivKernel.ivDataWedge();
              scan.EmittingWedge.LongitudinalSoundSpeed = 2750; // m/s
              scan.EmittingWedge.TransversalSoundSpeed = 2750;   // m/s

              scan.ReceivingWedge = scan.EmittingWedge;

              // Equioment
              scan.Equipment = new ivKernel.ivDataEquipment();
              scan.Equipment.Type = ivDataEquipment.ivDataEquipmentType.FPA128M;
              scan.Equipment.DelayStepRx = 1;   // ns
              scan.Equipment.DelayStepTx = 1;   // ns
              scan.Equipment.MaxActiveChannels = 32;
              scan.Equipment.NumberOfChannels = 128;
              scan.Equipment.MaxDDFLaws = 16;

              // Swept
              scan.Swept = new ivKernel.ivDataSwept();
              scan.Swept.Type = ivDataSwept.ivDataSweptType.Angular;

              scan.Swept.DynamicFocusing = true;
              scan.Swept.NumberOfFocuses = 5;


              // One law per shot sized by numberOfElements, which is independent of the 16 set on
              // the array: all elements active, apodization 1 and delay 0.
              for (int i = 0; i < numberOfShots; i++)
              {
                  ivKernel.ivDataFocalLaw focalLaw = new ivKernel.ivDataFocalLaw();
                  focalLaw.Id = i;
                  focalLaw.ApertureMask = new bool[numberOfElements];
                  focalLaw.Apodizations = new double[numberOfElements];
                  focalLaw.Delays = new double[numberOfElements];
                  for (int j = 0; j < numberOfElements; j++)
                  {
                      focalLaw.ApertureMask[j] = true;
                      focalLaw.Apodizations[j] = 1;
                      focalLaw.Delays[j] = 0;
                  }
                  scan.Swept.AddFocalLaw(focalLaw);
              }

              scan.Swept.Emission = new ivKernel.ivDataEmission();
              scan.Swept.Emission.FirstElement = 0;
              scan.Swept.Emission.Step = 1;
              scan.Swept.Emission.Shots = new List<ivKernel.ivDataEmissionShot>();

              System.Windows.Media.Media3D.Matrix3D matrix = new System.Windows.Media.Media3D.Matrix3D();
              for (int i = 0; i < numberOfShots; i++)
              {
                  scan.Swept.Emission.Shots.Add(new ivKernel.ivDataEmissionShot());
                  scan.Swept.Emission.Shots[i].FirstElement = 0;
                  // Emission shot i uses focal law i, unlike the electronic sweep where every shot
                  // shares law 0.
                  scan.Swept.Emission.Shots[i].FocalLaw = scan.Swept.GetFocalLawById(i);
                  scan.Swept.Emission.Shots[i].WedgeDelay = 0;
                  matrix.SetIdentity();
                  matrix.Translate(new System.Windows.Media.Media3D.Vector3D(xorigin + increment * i, 0, 0));
                  scan.Swept.Emission.Shots[i].ApertureCenter = matrix;
                  scan.Swept.Emission.Shots[i].EntryPoint = scan.Swept.Emission.Shots[i].ApertureCenter;
                  matrix.SetIdentity();
                  // Focus is placed at depth 15 and then rotated about z; WPF's Quaternion(axis,
                  // angle) takes the angle in degrees.
                  matrix.Translate(new System.Windows.Media.Media3D.Vector3D(0, 0, distanceEntryPointFocusPoint));

                  matrix.Rotate(new System.Windows.Media.Media3D.Quaternion(
                      new System.Windows.Media.Media3D.Vector3D(0, 0, 1), initialAngle + i * delta));
                  scan.Swept.Emission.Shots[i].FocusPosition = matrix;
                  
              }

              // Reception beam angle step; for example, -30 to 30 over 7 shots gives 10 degrees
              // per shot.
              double pathAngleStep = (endAngle - initialAngle) / (numberOfShots - 1);

              scan.Swept.Reception = new ivKernel.ivDataReception();
              scan.Swept.Reception.FirstElement = 0;
              scan.Swept.Reception.Step = 1;
              scan.Swept.Reception.Shots = new List<ivKernel.ivDataReceptionShot>();

              for (int i = 0; i < numberOfShots; i++)
              {
                  scan.Swept.Reception.Shots.Add(new ivKernel.ivDataReceptionShot());
                  scan.Swept.Reception.Shots[i].FirstElement = 0;
                  scan.Swept.Reception.Shots[i].WedgeDelay = 0;
                  scan.Swept.Reception.Shots[i].ApertureCenterDelay = 0;

                  scan.Swept.Reception.Shots[i].UTPath = new ivKernel.ivDataUTPath();
                  ivKernel.ivDataUTPath path = scan.Swept.Reception.Shots[i].UTPath;
                  path.Delay = 0;
                  path.ShearSoundSpeed = scan.ReceivingWedge.TransversalSoundSpeed;
                  path.LongitudinalSoundSpeed = scan.ReceivingWedge.LongitudinalSoundSpeed;
                  System.Windows.Media.Media3D.Vector3D vectorWedgeInit = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);
                  System.Windows.Media.Media3D.Matrix3D matrixWedgeInit = new System.Windows.Media.Media3D.Matrix3D();
                  path.Orientation = vectorWedgeInit;
                  path.Position = matrixWedgeInit;
                  System.Windows.Media.Media3D.Matrix3D matrixRot = new System.Windows.Media.Media3D.Matrix3D();
                  System.Windows.Media.Media3D.Vector3D vectorAxisRot = new System.Windows.Media.Media3D.Vector3D(0,1,0);

                  path.Children.Add(new ivKernel.ivDataUTPath());
                  path = path.Children[0];
                  path.Delay = 0;
                  path.ShearSoundSpeed = scan.Piece.TransversalSoundSpeed;
                  path.LongitudinalSoundSpeed = scan.Piece.LongitudinalSoundSpeed;
                  matrixRot.SetIdentity();
                  // Rotation about the y axis; multiplying the (0, 0, 1) orientation by it tilts
                  // the piece path in the x-z plane by initialAngle + pathAngleStep * i degrees.
                  matrixRot.Rotate(new System.Windows.Media.Media3D.Quaternion(
                      vectorAxisRot, initialAngle + pathAngleStep * i));

                  System.Windows.Media.Media3D.Vector3D vectorTotalTranslation = new System.Windows.Media.Media3D.Vector3D();
                  System.Windows.Media.Media3D.Matrix3D matrixTotalTranslation = new System.Windows.Media.Media3D.Matrix3D();
                  // The piece path moves 0.6 * 50 = 30 along x per shot, while the aperture centre
                  // below moves 0.6 per shot.
                  vectorTotalTranslation.X = xorigin + increment * 50 * i;
                  vectorTotalTranslation.Y = 0;
                  vectorTotalTranslation.Z = 0;
                  matrixTotalTranslation.SetIdentity();
                  matrixTotalTranslation.Translate(vectorTotalTranslation);
                  path.Position = matrixTotalTranslation;
                  path.Orientation = vectorWedgeInit * matrixRot;

                  matrix = System.Windows.Media.Media3D.Matrix3D.Identity;
                  matrix.Translate(new System.Windows.Media.Media3D.Vector3D(
                      xorigin + increment * i, 0, 0));
                  scan.Swept.Reception.Shots[i].ApertureCenter = matrix;
                  scan.Swept.Reception.Shots[i].EntryPoint = scan.Swept.Reception.Shots[i].ApertureCenter;

                  // Sample j pairs focal law j with timesOfFlight[j]; every sample of a shot gets
                  // the same rotated focus matrix.
                  for (int j = 0; j < numberOfSamples; j++)
                  {
                      scan.Swept.Reception.Shots[i].
                        AddFocalizationPoint(new ivKernel.ivDataFocalizationPoint()
                        {
                            FocalLaw = scan.Swept.GetFocalLawById(j),
                            TimeOfFlight = timesOfFlight[j]
                        });

                      matrix = System.Windows.Media.Media3D.Matrix3D.Identity;
                      matrix.Translate(new System.Windows.Media.Media3D.Vector3D(0, 0, distanceEntryPointFocusPoint));
                      matrix.Rotate(new System.Windows.Media.Media3D.Quaternion(
                          new System.Windows.Media.Media3D.Vector3D(0, 0, 1), initialAngle + i * delta));
                      scan.Swept.Reception.Shots[i].FocalizationPoints[j].FocusPosition = matrix;
                      scan.Swept.Reception.Shots[i].FocalizationPoints[j].ApplicationPoint = scan.Swept.Reception.Shots[i].FocalizationPoints[j].FocusPosition;
                  }
              }

              // The generated id is discarded; with showErrorIfAreadyExists true a duplicate
              // throws instead of returning false.
              Guid id;
              AddScan(scan, true, out id);
          }

          /// <summary>
          /// Each call converts the definition into a new scan, labels it with the definition name
          /// and adds it. A duplicate, as judged by ivDataScan.Equals, either throws or returns
          /// false depending on the flag.
          /// </summary>
          public bool AddElectronicSwept(ElectronicSweptDefinition definition, bool showErrorIfAreadyExists)
          {
            ivKernel.ivDataScan scan = (ivKernel.ivDataScan)definition;
            scan.Label = definition.Name;
            Guid id;
            return this.AddScan(scan, showErrorIfAreadyExists, out id);
          }

          /// <summary>
          /// Builds a single-element pulse-echo scan that fires one element per shot from
          /// firstElement to lastElement inclusive. Only one such scan may exist at a time.
          /// </summary>
          public override Guid CreateElectronicEqualisationScan(int firstElement, int lastElement)
          {
              if (this.ElectronicEqualisationScan != null)
              {
                  throw new ApplicationException("An electronic equalisation scan is alreday created. Delete it before");
              }
              double xorigin = 0;
              double increment = 50;
              double distanceEntryPointFocusPoint = 10;

              // Equal indices are rejected too, so the scan always has at least two shots; for
              // example, 10 and 41 give 32 elements and 32 shots.
              if (firstElement >= lastElement)
              {
                  throw new ArgumentException("lastElement must be grater than firstElement");
              }

              int numberOfElements = lastElement - firstElement + 1;
              int numberOfShots = numberOfElements;

              ivKernel.ivDataScan scan = new ivKernel.ivDataScan();
              scan.Source = ivKernel.ivDataScan.ivDataScanSource.ScanGenerator;
              scan.CreatedByACQ = true;

              // Scenario
              scan.Scenario = new ivKernel.ivDataScenario();
              scan.Scenario.Technique = ivDataScenario.ivDataTechnique.PulseEcho;

              // Emitting Aperture
              scan.EmittingArray = new ivKernel.ivDataArray();
              scan.EmittingArray.Frequency = 5;
              scan.EmittingArray.NumberOfElements = numberOfElements;
              scan.EmittingArray.Type = ivKernel.ivDataArray.ivDataArrayType.Matrix;
              scan.EmittingArray.ElementChannelCorrespondance = new ivDataChannelElementCorrespondance(scan.EmittingArray.NumberOfElements);

              // Receiving Aperture
              scan.ReceivingArray = scan.EmittingArray;

              // Material
              scan.Piece = new ivDataPiece();
              scan.Piece.LongitudinalSoundSpeed = 5300;   // m/s
              scan.Piece.TransversalSoundSpeed = 5300;   // m/s
              scan.Piece.ShearWaves = false;
              scan.Piece.Type = ivKernel.ivDataPiece.ivDataPieceType.Flat;

              // Wedges
              scan.EmittingWedge = new ivKernel.ivDataWedge();
              scan.EmittingWedge.LongitudinalSoundSpeed = 2750; // m/s
              scan.EmittingWedge.TransversalSoundSpeed = 2750;   // m/s

              scan.ReceivingWedge = scan.EmittingWedge;

              // Equioment
              scan.Equipment = new ivKernel.ivDataEquipment();
              scan.Equipment.Type = ivDataEquipment.ivDataEquipmentType.FPA128M;
              scan.Equipment.DelayStepRx = 1;   // ns
              scan.Equipment.DelayStepTx = 1;   // ns
              scan.Equipment.MaxActiveChannels = 32;
              scan.Equipment.NumberOfChannels = 128;
              scan.Equipment.MaxDDFLaws = 16;

              // Swept
              scan.Swept = new ivKernel.ivDataSwept();
              scan.Swept.Type = ivDataSwept.ivDataSweptType.Electronic;

              scan.Swept.DynamicFocusing = false;
              scan.Swept.NumberOfFocuses = 1;


              // Both laws, emission id 0 and reception id 1, activate only entry 0, giving a
              // one-element aperture with zero delay.
              for (int i = 0; i < 2; i++)
              {
                  ivKernel.ivDataFocalLaw focalLaw = new ivKernel.ivDataFocalLaw();
                  focalLaw.Id = i;
                  focalLaw.ApertureMask = new bool[numberOfElements];
                  focalLaw.Apodizations = new double[numberOfElements];
                  focalLaw.Delays = new double[numberOfElements];

                  focalLaw.ApertureMask[0] = true;
                  focalLaw.Apodizations[0] = 1;
                  focalLaw.Delays[0] = 0;

                  scan.Swept.AddFocalLaw(focalLaw);
              }

              scan.Swept.Emission = new ivKernel.ivDataEmission();
              // firstElement is used as given, with no 1-based conversion as in
              // ElectronicSweptDefinition.
              scan.Swept.Emission.FirstElement = firstElement;
              scan.Swept.Emission.Step = 1;
              scan.Swept.Emission.Shots = new List<ivKernel.ivDataEmissionShot>();

              System.Windows.Media.Media3D.Matrix3D matrix = new System.Windows.Media.Media3D.Matrix3D();
              for (int i = 0; i < numberOfShots; i++)
              {
                  scan.Swept.Emission.Shots.Add(new ivKernel.ivDataEmissionShot());
                  // Shot i fires element firstElement + i, so consecutive shots step one element.
                  scan.Swept.Emission.Shots[i].FirstElement = firstElement + i;
                  scan.Swept.Emission.Shots[i].FocalLaw = scan.Swept.GetFocalLawById(0);
                  scan.Swept.Emission.Shots[i].WedgeDelay = 0;
                  matrix.SetIdentity();
                  // Shot positions are 50 apart in x; the focus stays at (0, 0, 10) for every shot
                  // rather than following the shot.
                  matrix.Translate(new System.Windows.Media.Media3D.Vector3D(
                    xorigin + increment * i,
                    0,
                    0));
                  scan.Swept.Emission.Shots[i].ApertureCenter = matrix;
                  scan.Swept.Emission.Shots[i].EntryPoint = scan.Swept.Emission.Shots[i].ApertureCenter;
                  matrix.SetIdentity();
                  matrix.Translate(new System.Windows.Media.Media3D.Vector3D(
                    0,
                    0,
                    distanceEntryPointFocusPoint));
                  scan.Swept.Emission.Shots[i].FocusPosition = matrix;
              }

              scan.Swept.Reception = new ivKernel.ivDataReception();
              scan.Swept.Reception.FirstElement = firstElement;
              scan.Swept.Reception.Step = 1;
              scan.Swept.Reception.Shots = new List<ivKernel.ivDataReceptionShot>();

              for (int i = 0; i < numberOfShots; i++)
              {
                  scan.Swept.Reception.Shots.Add(new ivKernel.ivDataReceptionShot());
                  scan.Swept.Reception.Shots[i].FirstElement = 0;
                  scan.Swept.Reception.Shots[i].WedgeDelay = 0;
                  scan.Swept.Reception.Shots[i].ApertureCenterDelay = 0;

                  scan.Swept.Reception.Shots[i].UTPath = new ivKernel.ivDataUTPath();
                  ivKernel.ivDataUTPath path = scan.Swept.Reception.Shots[i].UTPath;
                  path.Delay = 0;
                  path.ShearSoundSpeed = scan.ReceivingWedge.TransversalSoundSpeed;
                  path.LongitudinalSoundSpeed = scan.ReceivingWedge.LongitudinalSoundSpeed;
                  path.Orientation = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);
                  path.Position = System.Windows.Media.Media3D.Matrix3D.Identity;

                  path.Children.Add(new ivKernel.ivDataUTPath());
                  path = path.Children[0];
                  path.Delay = 0;
                  path.ShearSoundSpeed = scan.Piece.TransversalSoundSpeed;
                  path.LongitudinalSoundSpeed = scan.Piece.LongitudinalSoundSpeed;
                  path.Position = new System.Windows.Media.Media3D.Matrix3D() 
                  { 
                    OffsetX = xorigin + increment * i, 
                    OffsetY = 0, 
                    OffsetZ = 0 
                  };
                  path.Orientation = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);

                  matrix = System.Windows.Media.Media3D.Matrix3D.Identity;
                  matrix.Translate(new System.Windows.Media.Media3D.Vector3D(
                    xorigin + increment * i,
                    0,
                    0));
                  scan.Swept.Reception.Shots[i].ApertureCenter = matrix;
                  scan.Swept.Reception.Shots[i].EntryPoint = scan.Swept.Reception.Shots[i].ApertureCenter;

                  // Single reception focalization point using law 1 with time of flight 16,
                  // matching NumberOfFocuses = 1.
                  scan.Swept.Reception.Shots[i].
                    AddFocalizationPoint(new ivKernel.ivDataFocalizationPoint()
                    {
                        FocalLaw = scan.Swept.GetFocalLawById(1),
                        TimeOfFlight = 16
                    });

                  matrix = System.Windows.Media.Media3D.Matrix3D.Identity;
                  matrix.Translate(new System.Windows.Media.Media3D.Vector3D(
                    0,
                    0,
                    distanceEntryPointFocusPoint));
                  scan.Swept.Reception.Shots[i].FocalizationPoints[0].FocusPosition = matrix;
                  scan.Swept.Reception.Shots[i].FocalizationPoints[0].ApplicationPoint = scan.Swept.Reception.Shots[i].FocalizationPoints[0].FocusPosition;
              }

              // Set before AddScan so that AddScan recognises this scan as the equalisation scan
              // and raises the equalisation-added event.
              this.ElectronicEqualisationScan = scan;
              scan.Label = "Electronic Equalisation Scan";
              Guid id;
              this.AddScan(scan, true, out id);

              // Set after AddScan, so handlers of the added events run before this flag is true.
              scan.IsEqualisationScan = true;
              // With duplicate errors enabled AddScan either succeeds or throws, so the returned
              // id is the new scan's ScanId.
              return id;
          }

        /// <summary>
        /// Loads a scan from a file and gives it the supplied label. It rejects a ScanId already in
        /// the list and then any scan that ScanExist judges equal, both by throwing. It then
        /// appends the scan and raises events in the same order as AddScan.
        /// </summary>
        public override void LoadScan(string file, string name)
        {
            ivDataScan scan = ivDataScan.LoadFromFile(file);
            scan.Label = name;
            ivDataScan previousScan = GetScanById(scan.ScanId);
            if (previousScan != null)
            {
              throw new ivScanAlreadyAddedException("The scan loaded already exist in the scan list. Label: {0}",previousScan.Label);
            }

            // With true, ScanExist throws on a match instead of returning, so its result needs no
            // check here.
            ScanExist(scan, true);
            m_scan_list.Add(scan);
            if (this.ElectronicEqualisationScan == scan)
            {
                if (equalisationScanAdded != null)
                {
                    equalisationScanAdded(scan);
                }
            }

            if (scanAdded != null)
            {
                scanAdded(scan);
            }

            if(scanListChanged != null)
            {
                scanListChanged();
            }
        }

        /// <summary>
        /// Linear search using scan.Equals against every listed scan; on a match it throws when
        /// asked to, otherwise returns true.
        /// </summary>
        private bool ScanExist(ivDataScan scan, bool showErrorIfAreadyExists)
        {
            foreach (ivDataScan existthScan in m_scan_list)
            {
                if (scan.Equals(existthScan))
                {
                    if (showErrorIfAreadyExists)
                    {
                       throw new ivScanAlreadyAddedException("The scan loaded already exist in the scan list. Label: {0}", existthScan.Label);
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On a duplicate it sets scanId to the empty Guid and returns false (or throws via
        /// ScanExist). Events are raised only after the append, so handlers already see the scan in
        /// m_scan_list.
        /// </summary>
        public override bool AddScan(ivDataScan scan, bool showErrorIfAreadyExists, out Guid scanId)
        {

            if (this.ScanExist(scan, showErrorIfAreadyExists))
            {
                scanId = default(Guid);
                return false;
            }

            
            m_scan_list.Add(scan);
            if (this.ElectronicEqualisationScan == scan)
            {
                if (equalisationScanAdded != null)
                {
                    equalisationScanAdded(scan);
                }
            }

            if (scanAdded != null)
            {
                scanAdded(scan);
            }

            if (scanListChanged != null)
            {
                scanListChanged();
            }

            scanId = scan.ScanId;
            return true;
        }

        /// <summary>
        /// Linear search returning the first scan with the id, or null when none matches.
        /// </summary>
        public override ivDataScan GetScanById(Guid scanId)
        {
            foreach (ivDataScan scan in m_scan_list)
            {
                if(scan.ScanId==scanId)
                {
                    return scan;
                }
            }

            return null;
        }

        /// <summary>
        /// Delegates to the object overload for the first scan whose ScanId matches; returns false
        /// when no scan has it.
        /// </summary>
        public override bool  DeleteScan(Guid scanId)
        {
            for (int i = 0; i < m_scan_list.Count; i++)
            {
                if (m_scan_list[i].ScanId == scanId)
                {
                    return DeleteScan(m_scan_list[i]);
                }
            }

            return false;
        }

        /// <summary>
        /// The equalisation reference is cleared even if the scan was not in the list, but events
        /// fire only when Remove succeeded, in the order equalisation-deleted, deleted,
        /// list-changed.
        /// </summary>
        public override bool DeleteScan(ivDataScan scan)
        {
            bool removed = m_scan_list.Remove(scan);
            bool wasEqualisationScan = this.ElectronicEqualisationScan == scan;
            if (wasEqualisationScan)
            {
                this.ElectronicEqualisationScan = null;
            }

            if (removed)
            {
                if (wasEqualisationScan)
                {
                    if (equalisationScanDeleted != null)
                    {
                        equalisationScanDeleted(scan);
                    }
                }

                if (scanDeleted != null)
                {
                    scanDeleted(scan);
                }

                if (scanListChanged != null)
                {
                    scanListChanged();
                }
            }
            return removed;
        }

        /// <summary>
        /// Configures one channel according to the scan information 
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="scan_id"></param>
        public void ProgrammScan(ivF1PhysicalChannel channel, System.Guid scan_id)
        {
            // Returns without changes when either setting is missing or the id is unknown.
            if (channel.SettingRX == null)
            {
                return;
            }

            if (channel.SettingTX == null)
            {
                return;
            }

            ivKernel.ivDataScan scan = GetScanById(scan_id);

            if (scan == null)
            {
                return;
            }

            // Reception is programmed before emission because it resizes channel.Scan.Shots, which
            // the emission step indexes per emission shot.
            if (channel.SettingRX is ivSettingFPA128M)
            {
                ProgrammScanRXFPA128M(channel, scan);
            }
            if (channel.SettingTX is ivSettingFPA128M)
            {
                ProgrammScanTXFPA128M(channel, scan);
            }
            // Stored only after both steps, so both compared the previous channel.DataScan with
            // this scan and agreed on whether to reuse the existing focal laws.
            channel.DataScan = scan;
            VerifyChannelFPA128M(channel, scan);
        }

        private void VerifyChannelFPA128M(ivF1PhysicalChannel channel, ivDataScan scan)
        {
            ivSettingFPA128M rx = channel.SettingRX as ivSettingFPA128M;

            
        }

        /// <summary>
        /// Programs the RX setting from the scan and, when RX and TX share one setting, its TX scan
        /// fields as well. It resizes the channel's shots and dynamic-focus children to the scan,
        /// then rebuilds every reception focal law and registers it with the RX setting and module.
        /// Both settings are cast to ivSettingFPA128M.
        /// </summary>
        public void ProgrammScanRXFPA128M(ivF1PhysicalChannel channel, ivDataScan scan)
        {
            ivSettingFPA128M rx = channel.SettingRX as ivSettingFPA128M;
            ivSettingFPA128M tx = channel.SettingTX as ivSettingFPA128M;
            ivFPA128M moduleRx = rx.F1Module as ivFPA128M;
            ivFPA128M moduleTx = tx.F1Module as ivFPA128M;

            // True when the channel last held a different scan (Object.Equals handles null). In
            // that case fresh focal laws are created; otherwise the loaded ones are reused,
            // keeping their delay corrections.
            bool samplesHaveToBeUpdated = !System.Object.Equals(channel.DataScan, scan);

            channel.Scan.ProbeToEntryPointTransformation = scan.GetProbeToEntryPointTransformation();
            rx.Focusing.DynamicFocusing = scan.Swept.DynamicFocusing;
            rx.Focusing.DynamicFocusingPoints = (uint)scan.Swept.NumberOfFocuses;

            // Fifteen-entry table. Entry i comes from focalization point i + 1 of shot 0 as 16 *
            // round(TOF * 1000 / 256). For the angular default, point 2000 gives 7812.5, which
            // rounds to even as 7812, so 124992. Missing points repeat the previous entry, or 16
            // for entry 0.
            uint[] DynamicFocusingTOF = new uint[15];
            for (int i = 0; i < 15; i++)
            {
                if (i + 1 < scan.Swept.Reception.Shots[0].FocalizationPoints.Count)
                {
                    DynamicFocusingTOF[i] = 16 * Convert.ToUInt32(Math.Round(scan.Swept.Reception.Shots[0].FocalizationPoints[i + 1].TimeOfFlight*1000 / 256));
                }
                else if (i==0)
                {
                    DynamicFocusingTOF[i] = 16; 
                }
                else
                {
                    DynamicFocusingTOF[i] = DynamicFocusingTOF[i - 1];
                }
            }
            rx.Focusing.DynamicFocusingTOF = DynamicFocusingTOF;

            // A non-null reception step selects a linear scan; a null step selects a static sweep.
            if (scan.Swept.Reception.Step != null)
                rx.Scan.Scan = WivF1.WF1_FPA128M_SCAN_TYPE.WF1_FPA128M_LINEAR_SCAN;
            else
                rx.Scan.Scan = WivF1.WF1_FPA128M_SCAN_TYPE.WF1_FPA128M_STATIC_SWEPT;
            rx.Scan.EnableRX = true;
            // When RX and TX are separate setting objects, ProgrammScanTXFPA128M programs the TX
            // scan fields. When they are the same object, they are set here on the shared setting.
            if (rx != tx)
                rx.Scan.EnableTX = false;
            else {
                rx.Scan.EnableTX = true;
                rx.Scan.FirstTXChannel = (uint)scan.Swept.Emission.GetShotChannelRange(0, scan.EmittingArray.ElementChannelCorrespondance, moduleTx.ApertureSize).FirstElement;
                // The slope enum's integer value multiplies the element step, with a null step
                // counted as 0, giving a signed channel step.
                rx.Scan.TXChannelStep = (int)scan.EmittingArray.ElementChannelCorrespondance.Slope * scan.Swept.Emission.Step.GetValueOrDefault(0);
            }
            rx.Scan.Shots = (uint)scan.Swept.Reception.Shots.Count;
            rx.Scan.FirstRXChannel = (uint)scan.Swept.Reception.GetShotChannelRange(0, scan.ReceivingArray.ElementChannelCorrespondance, moduleRx.ApertureSize).FirstElement;
            rx.Scan.RXChannelStep = (int)scan.ReceivingArray.ElementChannelCorrespondance.Slope * scan.Swept.Reception.Step.GetValueOrDefault(0);

            // add or remove shots, replicating the element number of shots
            if (channel.Scan.Shots.Count != rx.Scan.Shots)
            {
                int dif = (int)rx.Scan.Shots - channel.Scan.Shots.Count;
                if (dif > 0)
                {
                    for (int i = 0; i < dif; i++)
                    {
                        mutShot shot = new mutShot();
                        ivF1FocalLaw focalLawRX = new ivF1FocalLaw();
                        focalLawRX.Mode = mutFocalLaw.MODE.RX;
                        shot.FocalLawRX = focalLawRX;
                        ivF1FocalLaw focalLawTX = new ivF1FocalLaw();
                        focalLawTX.Mode = mutFocalLaw.MODE.TX;
                        shot.FocalLawTX = focalLawTX;
                        channel.Scan.AddShot(shot);
                    }
                }
                else
                {
                    for (int i = 0; i < Math.Abs(dif); i++)
                    {
                        channel.Scan.RemoveShot(channel.Scan.Shots.Count - 1);
                    }
                }
            }

            // Techniques not listed leave CalibrationTechnique as it was; calibration mode is
            // always set to one echo.
            switch (scan.Scenario.Technique)
            {
                case ivDataScenario.ivDataTechnique.PulseEcho:
                case ivDataScenario.ivDataTechnique.Paintbrush:
                    channel.CalibrationTechnique = ivF1Channel.CALIBRATION_TECHNIQUE.DELAY_ONLY;
                    break;
                case ivDataScenario.ivDataTechnique.FrontSurfaceTandem:
                    channel.CalibrationTechnique = ivF1Channel.CALIBRATION_TECHNIQUE.NONE;
                    break;
                case ivDataScenario.ivDataTechnique.PitchAndCatch:
                    channel.CalibrationTechnique = ivF1Channel.CALIBRATION_TECHNIQUE.NONE;
                    break;
                case ivDataScenario.ivDataTechnique.PitchCatchPulseEcho:
                    channel.CalibrationTechnique = ivF1Channel.CALIBRATION_TECHNIQUE.DELAY_ONLY;
                    break;
            }
            channel.CalibrationMode = ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO;

            // Each RX focal law is given exactly DynamicFocusingPoints children; with dynamic
            // focusing off, the existing children are left alone.
            if (rx.Focusing.DynamicFocusing)
            {
                foreach (mutKernel.mutShot shot in channel.Scan.Shots)
                {
                    ivF1FocalLaw focalLawRX = shot.FocalLawRX as ivF1FocalLaw;
                    int dif = (int)rx.Focusing.DynamicFocusingPoints - focalLawRX.Children.Count;
                    if (dif > 0)
                    {
                        for (int i = 0; i < dif; i++)
                        {
                            ivF1FocalLaw child = new ivF1FocalLaw();
                            child.Mode = mutFocalLaw.MODE.RX;
                            focalLawRX.AddChild(child);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < Math.Abs(dif); i++)
                        {
                            focalLawRX.RemoveChild(focalLawRX.Children.Count - 1);
                        }
                    }
                }
            }


            // Snapshot taken before clearing, in the order the laws were last added: per shot the
            // main law followed by its dynamic-focus laws. Reuse only happens for the same scan,
            // so that order holds and i * count + j finds each law.
            List<ivFPA128MFocalLaw> samples = null;
            if (!samplesHaveToBeUpdated)
            {
                
                samples = new List<ivFPA128MFocalLaw>(rx.FocalLawsRX);
               
            }
            rx.ClearRxFocalLaws();
           
            for (int i = 0; i < scan.Swept.Reception.Shots.Count; i++)   
            { 
                   
                ivKernel.ivDataReceptionShot shotScan = scan.Swept.Reception.Shots[i];
                mutKernel.mutShot shotChannel = channel.Scan.Shots[i];
                ivF1FocalLaw focalLawRX = shotChannel.FocalLawRX as ivF1FocalLaw;
                ivKernel.ivDataFocalLaw focalLawScan = shotScan.FocalizationPoints[0].FocalLaw;


                // Copies the scan's UT path tree onto the channel shot, scaling speeds and
                // truncating delays.
                AssignUTPath(shotChannel.UTPath, scan.Swept.Reception.Shots[i].UTPath);

                ivFPA128MFocalLaw focalLaw;
                if (samplesHaveToBeUpdated)
                {
                    focalLaw = new ivFPA128MFocalLaw(rx.Driver);
                }
                else
                {
                    // Without dynamic focusing there is one law per shot, so index i; with it,
                    // each shot occupies FocalizationPoints.Count consecutive slots.
                    if (!scan.Swept.DynamicFocusing)
                    {
                        focalLaw = samples[i];
                    }
                    else
                    {
                        focalLaw = samples[i * shotScan.FocalizationPoints.Count];
                    }
                    focalLaw.IndexId = -1;
                }
                // Only the main law of each shot is flagged to program reception; the
                // dynamic-focus laws below are flagged false.
                focalLaw.MustProgramReception = true;
                rx.AddFocalLawRX(focalLaw);
                moduleRx.AddFocalLaw(focalLaw);
                focalLawRX.ShotId = i;
                focalLawRX.FocusId = 0;
                focalLawRX.SettingRX = rx;
                focalLawRX.FocalLaw = focalLaw;

                // Bit j is set when element j is active, limited to the shorter array; for
                // example, the first three elements active give mask 7.
                uint apertureMask = 0;
                uint tempMask = 0;
                for (int j = 0; j < Math.Min(focalLawScan.ApertureMask.Length, focalLaw.FocalLawDelays.Length); j++)
                {
                    tempMask = focalLawScan.ApertureMask[j] ? (uint)1 : (uint)0;
                    tempMask <<= j;
                    apertureMask |= tempMask;
                }
                focalLaw.ApertureMask = apertureMask;

                ushort[] delays = new ushort[focalLaw.FocalLawDelays.Length];
                // The maximum delay is taken over active elements only and starts at 0, so
                // all-negative delays still give a maximum of 0.
                double maxDelay = 0;
                double minDelay = Double.MaxValue;
                for (int j = 0; j < Math.Min(focalLawScan.Delays.Length, focalLaw.FocalLawDelays.Length); j++)
                {
                    if (focalLawScan.ApertureMask[j])
                    {
                        double delay = focalLawScan.Delays[j];
                        if (maxDelay < delay)
                        {
                            maxDelay = delay;
                        }
                        if (minDelay > delay)
                        {
                            minDelay = delay;
                        }
                    }
                }

                for (int j = 0; j < Math.Min(focalLawScan.Delays.Length, focalLaw.FocalLawDelays.Length); j++)
                {
                    // Each hardware delay is (maxDelay - delay) * 1000, rounded, so the element
                    // with the largest scan delay gets 0. For example, active delays 0 and 0.25
                    // become 250 and 0; a uniform wedge delay of 2.5 gives all zeros and a base
                    // delay of 2500.
                    delays[j] = ((ushort)Math.Round((maxDelay - focalLawScan.Delays[j]) * 1000));
                }
                focalLaw.FocalLawDelays = delays;
                focalLawRX.BaseDelay = (uint)Math.Round(maxDelay * 1000);
                // When laws are reused, the post trigger keeps the previous DelayCorrection added
                // to the base delay, floored at 0. For a new scan the correction is reset and the
                // post trigger equals the base delay.
                if (!samplesHaveToBeUpdated)
                {
                    focalLaw.PostTrigger = Convert.ToUInt32(Math.Max(0, focalLawRX.BaseDelay + focalLawRX.DelayCorrection));
                }
                else
                {
                    focalLawRX.DelayCorrection = 0;
                    focalLaw.PostTrigger = focalLawRX.BaseDelay;
                }

                ushort[] apodizations = new ushort[focalLaw.RXApodizationFactors.Length];
                // Apodization 1 maps to 32767; 0.5 gives 16383.5, which Math.Round takes to the
                // even value 16384.
                ushort maxApodization = 32767;
                for (int j = 0; j < Math.Min(focalLawScan.Apodizations.Length, focalLaw.RXApodizationFactors.Length); j++)
                {
                    apodizations[j] = Convert.ToUInt16(Math.Round(focalLawScan.Apodizations[j] * maxApodization));
                }
                focalLaw.RXApodizationFactors = apodizations;
                // With a negative element-to-channel slope the law is reversed to match the
                // descending channel order.
                if (scan.ReceivingArray.ElementChannelCorrespondance.Slope == ivDataChannelElementCorrespondance.ivDataChannelElementCorrespondanceSlope.NEGATIVE)
                {
                    focalLaw.ReverseFocalisation();
                }

                if (scan.Swept.DynamicFocusing)
                {
                    // Focus point j (from 1) fills child j - 1, bounded by both the number of
                    // points and the number of children.
                    for (int j = 1; j < shotScan.FocalizationPoints.Count && j < focalLawRX.Children.Count + 1; j++)
                    {
                        focalLawScan = shotScan.FocalizationPoints[j].FocalLaw;
                        ivF1FocalLaw focalLawDF = focalLawRX.Children[j - 1] as ivF1FocalLaw;

                        if (samplesHaveToBeUpdated)
                        {
                            focalLaw = new ivFPA128MFocalLaw(rx.Driver);
                        }
                        else
                        {
                            focalLaw = samples[i * shotScan.FocalizationPoints.Count + j];
                            focalLaw.IndexId = -1;
                        }
                        focalLaw.MustProgramReception = false;
                        rx.AddFocalLawRX(focalLaw);
                        moduleRx.AddFocalLaw(focalLaw);
                        focalLawDF.ShotId = i;
                        focalLawDF.FocusId = j;
                        focalLawDF.SettingRX = rx;
                        focalLawDF.FocalLaw = focalLaw;

                        apertureMask = 0;
                        tempMask = 0;
                        for (int k = 0; k < Math.Min(focalLawScan.ApertureMask.Length, focalLaw.FocalLawDelays.Length); k++)
                        {
                            tempMask = focalLawScan.ApertureMask[k] ? (uint)1 : (uint)0;
                            tempMask <<= k;
                            apertureMask |= tempMask;
                        }
                        focalLaw.ApertureMask = apertureMask;

                        delays = new ushort[focalLaw.FocalLawDelays.Length];
                        maxDelay = 0;
                        minDelay = Double.MaxValue;
                        for (int k = 0; k < Math.Min(focalLawScan.Delays.Length, focalLaw.FocalLawDelays.Length); k++)
                        {
                            if (focalLawScan.ApertureMask[k])
                            {
                                double delay = focalLawScan.Delays[k];
                                if (maxDelay < delay)
                                {
                                    maxDelay = delay;
                                }
                                if (minDelay > delay)
                                {
                                    minDelay = delay;
                                }
                            }
                        }

                        for (int k = 0; k < Math.Min(focalLawScan.Delays.Length, focalLaw.FocalLawDelays.Length); k++)
                        {
                            // Same inversion against the maximum active delay as for the main law,
                            // done per focus point.
                            delays[k] = ((ushort)Math.Round((maxDelay + (-focalLawScan.Delays[k])) * 1000));
                        }
                        focalLaw.FocalLawDelays = delays;

                        apodizations = new ushort[focalLaw.RXApodizationFactors.Length];
                        for (int k = 0; k < Math.Min(focalLawScan.Apodizations.Length, focalLaw.RXApodizationFactors.Length); k++)
                        {
                            apodizations[k] = Convert.ToUInt16(Math.Round(focalLawScan.Apodizations[k] * maxApodization));
                        }
                        focalLaw.RXApodizationFactors = apodizations;
                        if (scan.ReceivingArray.ElementChannelCorrespondance.Slope == ivDataChannelElementCorrespondance.ivDataChannelElementCorrespondanceSlope.NEGATIVE)
                        {
                            focalLaw.ReverseFocalisation();
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Programs TX focal laws, one per emission shot, reusing the loaded ones when the channel
        /// already holds this scan. Scan-level TX fields are set here only when TX has its own
        /// setting object. It indexes channel.Scan.Shots[i] for each emission shot, so that list
        /// must be at least as long.
        /// </summary>
        public void ProgrammScanTXFPA128M(ivF1PhysicalChannel channel, ivDataScan scan)
        {
            ivSettingFPA128M rx = channel.SettingRX as ivSettingFPA128M;
            ivSettingFPA128M tx = channel.SettingTX as ivSettingFPA128M;

            ivFPA128M moduleRx = rx.F1Module as ivFPA128M;
            ivFPA128M moduleTx = tx.F1Module as ivFPA128M;

            bool samplesHaveToBeUpdated = !System.Object.Equals(channel.DataScan, scan);

            List<ivFPA128MFocalLaw> samples = null;
            if (!samplesHaveToBeUpdated)
            {

                // One TX law per shot was added last time, so reuse index i matches shot i.
                samples = new List<ivFPA128MFocalLaw>(tx.FocalLawsTX);

            }


            if (rx != tx)
            {
                tx.Focusing.DynamicFocusing = scan.Swept.DynamicFocusing;
                tx.Focusing.DynamicFocusingPoints = (uint)scan.Swept.NumberOfFocuses;
                // A separate TX setting gets a 15-entry time-of-flight table filled with 16,
                // whatever the scan's focalization points.
                tx.Focusing.DynamicFocusingTOF = new uint[15];
                for (int i = 0; i < 15; i++)
                {
                    tx.Focusing.DynamicFocusingTOF[i] = 16;
                }
                if (scan.Swept.Emission.Step != null)
                    tx.Scan.Scan = WivF1.WF1_FPA128M_SCAN_TYPE.WF1_FPA128M_LINEAR_SCAN;
                else
                    tx.Scan.Scan = WivF1.WF1_FPA128M_SCAN_TYPE.WF1_FPA128M_STATIC_SWEPT;
                tx.Scan.EnableTX = true;
                tx.Scan.Shots = (uint)scan.Swept.Emission.Shots.Count;
                tx.Scan.FirstTXChannel = (uint)scan.Swept.Emission.GetShotChannelRange(0, scan.EmittingArray.ElementChannelCorrespondance, moduleTx.ApertureSize).FirstElement;
                tx.Scan.TXChannelStep = (int)scan.EmittingArray.ElementChannelCorrespondance.Slope * scan.Swept.Emission.Step.GetValueOrDefault(0);
            }

            // Existing TX laws are cleared before each shot's law is re-added in order.
            tx.ClearTxFocalLaws();
            for (int i = 0; i < scan.Swept.Emission.Shots.Count; i++)
            {
                ivKernel.ivDataEmissionShot shotScan = scan.Swept.Emission.Shots[i];
                mutKernel.mutShot shotChannel = channel.Scan.Shots[i];
                ivF1FocalLaw focalLawTX = shotChannel.FocalLawTX as ivF1FocalLaw;
                ivKernel.ivDataFocalLaw focalLawScan = shotScan.FocalLaw;

                ivFPA128MFocalLaw focalLaw;
                if (samplesHaveToBeUpdated)
                {
                    focalLaw = new ivFPA128MFocalLaw(tx.Driver);
                }
                else
                {
                    focalLaw = samples[i];
                    focalLaw.IndexId = -1;
                }
                focalLaw.MustProgramReception = false;
                tx.AddFocalLawTX(focalLaw);
                moduleTx.AddFocalLaw(focalLaw);
                focalLawTX.ShotId = i;
                focalLawTX.FocusId = 0;
                focalLawTX.SettingTX = tx;
                focalLawTX.FocalLaw = focalLaw;

                uint apertureMask = 0;
                uint tempMask = 0;
                for (int j = 0; j < Math.Min(focalLawScan.ApertureMask.Length, focalLaw.FocalLawDelays.Length); j++)
                {
                    tempMask = focalLawScan.ApertureMask[j] ? (uint)1 : (uint)0;
                    tempMask <<= j;
                    apertureMask |= tempMask;
                }
                focalLaw.ApertureMask = apertureMask;

                ushort[] delays = new ushort[focalLaw.FocalLawDelays.Length];
                // Emission delays are sent as delay * 1000 rounded, without the inversion used for
                // reception.
                for (int j = 0; j < Math.Min(focalLawScan.Delays.Length, focalLaw.FocalLawDelays.Length); j++)
                {
                    delays[j] = ((ushort)Math.Round(focalLawScan.Delays[j] * 1000));
                }
                focalLaw.FocalLawDelays = delays;

                // Emission apodization is scaled to 32767 like reception and written to the same
                // RXApodizationFactors property.
                ushort[] apodizations = new ushort[focalLaw.RXApodizationFactors.Length];
                ushort maxApodization = 32767;
                for (int j = 0; j < Math.Min(focalLawScan.Apodizations.Length, focalLaw.RXApodizationFactors.Length); j++)
                {
                    apodizations[j] = Convert.ToUInt16(Math.Round(focalLawScan.Apodizations[j] * maxApodization));
                }
                focalLaw.RXApodizationFactors = apodizations;
                if (scan.EmittingArray.ElementChannelCorrespondance.Slope == ivDataChannelElementCorrespondance.ivDataChannelElementCorrespondanceSlope.NEGATIVE)
                {
                    focalLaw.ReverseFocalisation();
                }
            }
        }

        /// <summary>
        /// Recursively copies a scan UT path into a channel UT path. Speeds are multiplied by 1000
        /// (5300 becomes 5300000) and the delay is truncated toward zero (2.7 becomes 2). Children
        /// are cleared and rebuilt, so the channel tree ends up with exactly the source's shape.
        /// </summary>
        private void AssignUTPath(mutUTPath path, ivDataUTPath parent)
        {
            path.Position = parent.Position;
            path.Orientation = parent.Orientation;
            path.ShearSoundSpeed = parent.ShearSoundSpeed * 1000;
            path.LongitudinalSoundSpeed = parent.LongitudinalSoundSpeed * 1000;
            path.Delay = (double)((int)parent.Delay);
            path.ClearChildren();
            foreach (ivDataUTPath childParent in parent.Children)
            {
                mutUTPath childMut = new mutUTPath();
                path.AddChild(childMut);
                AssignUTPath(childMut, childParent);
            }
        }
    }
}
