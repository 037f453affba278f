/*
 * Contract for a form that takes a template file path, exposes it and is shown returning a
 * DialogResult.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client
{
    public interface IXmlMapperForm
    {
        DialogResult ShowForm();

        string TemplateFile { get; }

        void InitializeForm(string templateFile);
    }
}
