// Stand-in for the host application's framework (ivKernel): the scan manager.
using System;
using System.Collections.Generic;

namespace ivKernel
{
    public class ivScanManager
    {
        public delegate void ivF1ScanDelegate(ivDataScan scan);
        public delegate void ivF1ScanListChangedDelegate();

        protected List<ivDataScan> m_scan_list = new List<ivDataScan>();

        public virtual event ivF1ScanDelegate ScanAdded;
        public virtual event ivF1ScanDelegate ScanDeleted;
        public virtual event ivF1ScanDelegate ElectronicEqualisationScanAdded;
        public virtual event ivF1ScanDelegate ElectronicEqualisationScanDeleted;
        public virtual event ivF1ScanListChangedDelegate ScanListChanged;

        public List<ivDataScan> ScanList { get { return m_scan_list; } }
        public ivDataScan ElectronicEqualisationScan { get; protected set; }

        public virtual Guid CreateElectronicEqualisationScan(int firstElement, int lastElement) { return Guid.Empty; }

        public virtual void LoadScan(string file, string name)
        {
            ivDataScan scan = ivDataScan.LoadFromFile(file);
            scan.Label = name;
            Guid id;
            AddScan(scan, true, out id);
        }

        public virtual bool AddScan(ivDataScan scan, bool showErrorIfAreadyExists, out Guid scanId)
        {
            scanId = scan.ScanId;
            if (GetScanById(scan.ScanId) != null) return false;
            m_scan_list.Add(scan);
            ScanAdded?.Invoke(scan);
            ScanListChanged?.Invoke();
            return true;
        }

        public virtual ivDataScan GetScanById(Guid scanId)
        {
            return m_scan_list.Find(s => s.ScanId == scanId);
        }

        public virtual bool DeleteScan(Guid scanId)
        {
            ivDataScan scan = GetScanById(scanId);
            return scan != null && DeleteScan(scan);
        }

        public virtual bool DeleteScan(ivDataScan scan)
        {
            if (!m_scan_list.Remove(scan)) return false;
            ScanDeleted?.Invoke(scan);
            ScanListChanged?.Invoke();
            return true;
        }
    }
}
