/*
 * Keeps the observable list of update-plan attachments and connects it to the add-file dialog.
 * ShowForm fetches the usable access points and shows the dialog. When the dialog reports new
 * paths, each one becomes an attachment tied to the chosen access point and goes through
 * AddAttachment, which drops duplicates. Access point tests requested from the dialog run through
 * AccessPointManager. An attachment is identified by its local path or, when that is empty, by
 * ID_FILE_GLOBAL, and adding and removing follow the same rule.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ralraRex.CommonEx.UpdatePlan;

namespace ralraRex.UpdateManagmentPlan
{
    internal class FileManager
    {
        #region constructor

        private readonly AddFileForm _form;
        private readonly UpdatePlan_BL _updatePlan_BL;
        private readonly ObservableCollection<UpdatePlanAttachment> _attachments;

        public ObservableCollection<UpdatePlanAttachment> Attachments
        {
            get { return _attachments; }
        }

        public FileManager()
        {
            _updatePlan_BL = new UpdatePlan_BL();
            _form = new AddFileForm();
            _form.NewFilesAdded += FormOnNewFilesAdded;
            _form.AccessPointTestRequested += FormOnAccessPointTestRequested;
            _attachments = new ObservableCollection<UpdatePlanAttachment>();
        }
        #endregion



        public void ShowForm()
        {
            var points = _updatePlan_BL.GetUsableAccessPoints().ToArray();
            _form.ShowDialog(points);
        }

        /// <summary>
        /// Attachments with a path are unique by path, the others by ID_FILE_GLOBAL; a match is
        /// skipped without notice, so adding C:\x.zip twice keeps one entry.
        /// </summary>
        public void AddAttachment(UpdatePlanAttachment attachment)
        {
            if (!string.IsNullOrEmpty(attachment.LocalPath))
            {
                var attach = _attachments.FirstOrDefault(a => a.LocalPath == attachment.LocalPath);
                if (attach == null)
                {
                    _attachments.Add(attachment);
                }
            }
            else
            {
                var attach = _attachments.FirstOrDefault(a => a.ID_FILE_GLOBAL == attachment.ID_FILE_GLOBAL);
                if (attach == null)
                {
                    _attachments.Add(attachment);
                }
            }
        }

        /// <summary>
        /// With neither a path nor a non-empty GUID, nothing is removed.
        /// </summary>
        public void RemoveAttachment(UpdatePlanAttachment attachment)
        {
            if (!string.IsNullOrEmpty(attachment.LocalPath))
            {
                RemoveByPath(attachment.LocalPath);
            }
            else if (attachment.ID_FILE_GLOBAL != Guid.Empty)
            {
                RemoveByGuid(attachment.ID_FILE_GLOBAL);
            }
            
        }

        
        public void RemoveByPath(string localPath)
            {
                // Only the first entry with that path is removed, and entries without a path never
                // match.
                var attachment = _attachments.FirstOrDefault(p => !string.IsNullOrEmpty(p.LocalPath) && p.LocalPath == localPath);
                if (attachment != null)
                {
                    _attachments.Remove(attachment);
                }
            }

        
        public void RemoveByGuid(Guid id)
        {
            // Entries with an empty GUID never match, so passing Guid.Empty removes nothing.
            var attachment = _attachments.FirstOrDefault(p => p.ID_FILE_GLOBAL != Guid.Empty && p.ID_FILE_GLOBAL == id);
            if (attachment != null)
            {
                _attachments.Remove(attachment);
            }
        }
        

        #region event handlers

        private void FormOnAccessPointTestRequested(object sender, AccessPointTestRequestedEventArgs accessPointTestRequestedEventArgs)
        {
            var manager = new CommonEx.AccessPoint.AccessPointManager(accessPointTestRequestedEventArgs.CurrentAccessPoint);
            manager.ExecuteTest();
        }

        private void FormOnNewFilesAdded(object sender, FileAddedEventArgs fileAddedEventArgs)
        {
            // The projection is lazy, so each attachment is built only as the loop reaches it.
            var attachments = fileAddedEventArgs.FilePathList.Select(path => new UpdatePlanAttachment(path, fileAddedEventArgs.AccessPoint));
            foreach (var attachment in attachments)
            {
                AddAttachment(attachment);
            }
        }
        #endregion
    }
}
