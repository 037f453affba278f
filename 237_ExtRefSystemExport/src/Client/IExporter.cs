/*
 * An exporter writes files into a temporary folder from a filter and a list of bind ids and
 * returns their paths. Send then takes those paths with the same filter.
 */
using System;
using System.Collections.Generic;
using ExtRefSystemExport.BusinessObjects;

namespace ExtRefSystemExport.Client
{
    public interface IExporter
    {
        string[] Export(IExportFilter filter, List<Guid> binds, string tempFolder);

        void Send(IExportFilter filter, string[] files);

        IExportFilter CreateNewFilter();

        ExportBindSetting[] SupportedBinds { get; }

        IExportSettings Settings { get; }

        string SettingsDescription { get; }
    }
}
