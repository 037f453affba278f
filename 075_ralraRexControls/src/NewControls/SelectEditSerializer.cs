/*
 * Serializes a control into form designer code as its base type would, then adds binding code to
 * the form class being generated. It makes sure the class has a SetControlValues method, an OnLoad
 * override that calls it before base.OnLoad, and a SetBindedProperties method, creating each one
 * only if it is missing. For each control serialized, it appends a pair of opposite assignments,
 * one into each method, between the control's Text and the NAME property of a bindedObject
 * variable.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using System.ComponentModel.Design;

namespace ralraRex.Controls.NewControls
{
    public class SelectEditSerializer : CodeDomSerializer
    {
        private const string SetControlValuesMethodName = "SetControlValues";
        private const string SetBindedPropertiesMethodName = "SetBindedProperties";
        public override object Serialize(IDesignerSerializationManager manager, object value)
        {
            // Reuses the serializer registered for the base type of ralraRexSelectEdit, so the
            // control's own property statements come out as usual and this class only adds
            // members.
            CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(typeof(ralraRexSelectEdit).BaseType, typeof(CodeDomSerializer));
            CodeStatementCollection statements = serializer.Serialize(manager, value) as CodeStatementCollection;
            CodeTypeDeclaration typeDescription = (CodeTypeDeclaration)manager.Context[typeof(CodeTypeDeclaration)];
            // Without a type declaration in the serialization context, nothing is added and only
            // the base statements are returned.
            if (typeDescription != null)
            {
                CodeMemberMethod method = null;
                CodeMemberMethod method2 = null;
                CodeMemberMethod onLoad = null;
                CodeTypeMemberCollection members = typeDescription.Members;
                // Finds methods left by earlier controls so they are extended rather than
                // duplicated; if a name repeats, the last match wins.
                foreach (CodeTypeMember member in members)
                {
                    if (member.Name == SetControlValuesMethodName)
                        method = (CodeMemberMethod)member;
                    if (member.Name == SetBindedPropertiesMethodName)
                        method2 = (CodeMemberMethod)member;
                    if (member.Name == "OnLoad")
                        onLoad = (CodeMemberMethod)member;
                }

                if (method == null)
                {
                    method = new CodeMemberMethod();
                    method.Name = SetControlValuesMethodName;
                    // Declared as a protected override, so the form's base class needs an
                    // overridable SetControlValues.
                    method.Attributes = MemberAttributes.Family | MemberAttributes.Override;
                    method.ReturnType = new CodeTypeReference(typeof(void));
                    typeDescription.Members.Add(method);
                }

                // OnLoad is added only once per form, however many controls are serialized into it.
                if (onLoad == null)
                {
                    onLoad = new CodeMemberMethod();
                    onLoad.Name = "OnLoad";
                    onLoad.Attributes = MemberAttributes.Family | MemberAttributes.VTableMask | MemberAttributes.Override;
                    onLoad.ReturnType = new CodeTypeReference(typeof(void));
                    onLoad.Parameters.Add(new CodeParameterDeclarationExpression(typeof(EventArgs), "e"));
                    onLoad.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), SetControlValuesMethodName));
                    onLoad.Statements.Add(new CodeMethodInvokeExpression(new CodeBaseReferenceExpression(), "OnLoad", new CodeArgumentReferenceExpression("e")));
                    typeDescription.Members.Add(onLoad);
                }

                if (method2 == null)
                {
                    method2 = new CodeMemberMethod();
                    method2.Name = SetBindedPropertiesMethodName;
                    // Protected and non-virtual, unlike SetControlValues.
                    method2.Attributes = MemberAttributes.Family | MemberAttributes.Final;
                    method2.ReturnType = new CodeTypeReference(typeof(void));
                    typeDescription.Members.Add(method2);
                }
                Control item = (Control)value;
                // For a control named nameEdit, SetControlValues gains nameEdit.Text =
                // bindedObject.NAME and SetBindedProperties gains bindedObject.NAME =
                // nameEdit.Text; bindedObject must resolve inside the generated class.
                CodePropertyReferenceExpression leftNode = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(item.Name), "Text");
                CodePropertyReferenceExpression right = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("bindedObject"), "NAME");
                method.Statements.Add(new CodeAssignStatement(leftNode, right));
                method2.Statements.Add(new CodeAssignStatement(right, leftNode));
            }
            return statements;
        }
    }

}
