/*
 * Declares marker attributes that tag ASP.NET MVC and Razor references on methods, parameters,
 * properties and classes, plus two flag enums that describe implicit use. The attributes hold no
 * logic: apart from the one optional string on AspMvcControllerAttribute, all they carry is the
 * AttributeUsage that limits where each may be applied.
 */
using System;

namespace ralraRex.UnifiedReferenceBook.Annotations
{
    /// <summary>
    /// http://www.jetbrains.com/resharper/help/Reference__Code_Annotation_Attributes.html
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcControllerAttribute : Attribute
    {
        /// <summary>
        /// Leaves AnonymousProperty unassigned, so it reads as null on instances built this way.
        /// </summary>
        public AspMvcControllerAttribute() { }

        /// <summary>
        /// Stores the given string unchanged as AnonymousProperty.
        /// </summary>
        public AspMvcControllerAttribute([NotNull] string anonymousProperty)
        {
            AnonymousProperty = anonymousProperty;
        }

        [NotNull]
        public string AnonymousProperty { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : Attribute { public AspMvcModelTypeAttribute() { } }

    /// <summary>
    /// Unlike most attributes here, this one derives from PathReferenceAttribute rather than
    /// directly from Attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : Attribute { }

    /// <summary>
    /// Also derives from PathReferenceAttribute, like the partial-view attribute above.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute { }

    /// <summary>
    /// Inherited = true lets the attribute be found on overrides of a marked method when inherited
    /// attributes are requested.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute { }
    
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default refers to Itself before it is declared, which C# allows, so Default equals 1.
        /// </summary>
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// Combines both bits, 1 | 2 = 3.
        /// </summary>
        WithMembers = Itself | Members
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 1 | 2 | 4 = 7 and leaves out the 8 flag.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>Only entity marked with attribute considered used</summary>
        Access = 1,
        /// <summary>Indicates implicit assignment to a member</summary>
        Assign = 2,
        /// <summary>
        /// Indicates implicit instantation of a type with fixed constructor signature.
        /// That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>Indicates implicit instantiation of a type</summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }
}
