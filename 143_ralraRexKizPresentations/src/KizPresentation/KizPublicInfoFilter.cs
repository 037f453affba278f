/*
 * Keeps a per-user list of KizItem codes and a cached public SGTIN response, stored as a JSON file
 * named by the current user's GUID, and exposes them to a grid in the host plugin form. Initialize
 * adds a wait box to the host form and installs a KizDataSourceComponent on the first grid,
 * passing this control so the data source can read its codes and response. KizItemsToFile yields a
 * BinWork operation on the file and the response, then reloads the file, which rebuilds both the
 * cached response and the KizItem list. A static lookup walks the host form's control tree to find
 * the filter for a grid controller and remembers the last match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Works;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Kiz.Presentations.ComponentPresentations;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    public class KizPublicInfoFilter : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        /// <summary>
        /// Static, so it is shared by every instance; it holds the filter last found for
        /// _gridController.
        /// </summary>
        private static KizPublicInfoFilter _kizPublicInfoFilter;
        private readonly WaitBox _waitBox = new WaitBox();
        private mark_public_sgtin_response _responseSgtins;
        private readonly string _kizPublicInfoFileName;
        private static IGridController _gridController;
        /// <summary>
        /// Resolved once, when the type is first used.
        /// </summary>
        private static readonly string KizPublicInfoFolder = Path.GetDirectoryName(ralraRex.Kiz.Extensions.Files.FileBuffer.ResolveFileName("\\KizPublicInfo\\"));
        private readonly List<KizItem> _kizItems;
        private MetaComponent _component;
        private IPluginForm _plugin;
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     КИЗ
        /// </summary>
        public KizPublicInfoFilter()
        {
            _kizPublicInfoFileName = Path.Combine(KizPublicInfoFolder, $@"{SecurityContextEx.USER_GUID}.json");
            _kizItems = new List<KizItem>();
            // _kizItems must already exist here, because KizItemsFromFile clears and refills it.
            _responseSgtins = KizItemsFromFile();
            InitializeComponent();
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            _component = metaComponent;
            _plugin = pluginForm;
            // The casts require the plugin form to be a Form and grid 0 to be a GridController;
            // anything else throws InvalidCastException.
            var form = (Form) _plugin;
            form.Controls.Add(_waitBox);
            _waitBox.Parent = form;
            var gridController = (GridController) _plugin.Grid(0);
            var customDataSource = new KizDataSourceComponent(gridController, this);
            gridController.CustomDataSource = customDataSource;
        }

        public Control Control => this;

        public MetaComponent MetaComponent => _component;

        public bool UseMinDate => false;
        /// <summary>
        /// Reads the file again only when the cached response is null, and that reload also
        /// rebuilds _kizItems.
        /// </summary>
        public mark_public_sgtin_response ResponseSgtins => _responseSgtins ?? (_responseSgtins = KizItemsFromFile());
        public string[] Sgtins => _kizItems.Select(x => x.GTIN_SGTIN_SSCC).ToArray();
        public KizItem[] KizItems
        {
            get => _kizItems.ToArray();
            set
            {
                _kizItems.Clear();
                // A null assignment leaves the list empty.
                _kizItems.AddRange(value ?? new KizItem[] { });
            }
        }

        public void Wait()
        {
            _waitBox.Wait();
        }
        public void Stop()
        {
            _waitBox.Stop();
        }

        public mark_public_sgtin[] GetAllPublicSgtins()
        {
            // Failed codes are plain strings, so they are wrapped with only sgtin set; with 3
            // entries and 2 failed codes the array has 5 slots, where slots 0 to 2 copy entries
            // and slots 3 and 4 wrap failed_entries[0] and [1].
            var publicSgtins = new mark_public_sgtin[_responseSgtins.entries.Length + _responseSgtins.failed_entries.Length];
            for (var i = 0; i < publicSgtins.Length; i++)
            {
                if (i < _responseSgtins.entries.Length)
                {
                    publicSgtins[i] = _responseSgtins.entries[i];
                }
                else
                {
                    publicSgtins[i] = new mark_public_sgtin { sgtin = _responseSgtins.failed_entries[i - _responseSgtins.entries.Length] };
                }
            }

            return publicSgtins;
        }
        public IEnumerable<IWork> KizItemsToFile(mark_public_sgtin_response response)
        {
            // Catch stores the exception text in response.error_desc instead of letting it
            // propagate.
            yield return BinWork.Op(_kizPublicInfoFileName, response).Catch(x => response.error_desc = x.ToString());
            // Runs only when the caller resumes the enumeration after the yielded work.
            _responseSgtins = KizItemsFromFile();
        }

        private mark_public_sgtin_response KizItemsFromFile()
        {
            // Cleared first, so the list is rebuilt from scratch on every load.
            _kizItems.Clear();
            var response = new mark_public_sgtin_response { entries = new mark_public_sgtin[0] };
            if (!File.Exists(_kizPublicInfoFileName))
            {
                return response;
            }

            try
            {
                var text = File.ReadAllText(_kizPublicInfoFileName);
                // A null result from deserialization falls back to an empty response.
                response = GTINUtils.Read<mark_public_sgtin_response>(Kz.Json, text) ??
                    new mark_public_sgtin_response { entries = new mark_public_sgtin[0] };
                // Successful entries are added before failed codes, which is the same order
                // GetAllPublicSgtins uses.
                foreach (var sgtin in response.entries)
                {
                    _kizItems.Add(new KizItem(sgtin.sgtin));
                }

                foreach (var sgtin in response.failed_entries)
                {
                    _kizItems.Add(new KizItem(sgtin));
                }

                return response;
            }
            catch (Exception e)
            {
                // The error is logged and the current response is returned instead of being
                // thrown.
                GTINUtils.Error(Kz.Log, e);
                return response;
            }
        }

        public void RefreshForm()
        {
            // When called off the UI thread, the call is re-invoked on it and this call returns
            // early.
            if (GTINUtilsEx.IsInvokeRequired(Kz.UI, this, RefreshForm))
            {
                return;
            }

            _plugin.RefreshForm();
        }

        public void RefreshData()
        {
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        /// <summary>
        /// Contributes no filter values; it always returns an empty list.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            var arrayList = new ArrayList();
            return arrayList;
        }

        public static KizPublicInfoFilter FindKizPublicInfoFilter(IGridController gridController)
        {
            // Returns the cached result without walking the controls when the grid controller is
            // the same as last time; only one pair is cached.
            if (ReferenceEquals(_gridController, gridController))
            {
                return _kizPublicInfoFilter;
            }

            _gridController = gridController;
            _kizPublicInfoFilter = FindKizPublicInfoFilter(((Form) gridController.PluginForm).Controls);
            return _kizPublicInfoFilter;
        }

        /// <summary>
        /// Depth-first search that returns the first match in control order, or null when none is
        /// found.
        /// </summary>
        private static KizPublicInfoFilter FindKizPublicInfoFilter(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is KizPublicInfoFilter kizPublicInfoFilter)
                {
                    return kizPublicInfoFilter;
                }

                kizPublicInfoFilter = FindKizPublicInfoFilter(control.Controls);
                if (kizPublicInfoFilter != null)
                {
                    return kizPublicInfoFilter;
                }
            }

            return null;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // KizPublicInfoFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "KizPublicInfoFilter";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 5);
            this.Size = new System.Drawing.Size(1, 1);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
