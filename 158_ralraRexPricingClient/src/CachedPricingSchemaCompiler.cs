/*
 * Loads a schema's formulas, compiles them into a byte array, saves that array back for the same
 * schema and returns it.
 */
using ralraRex.Pricing.Compilation;

namespace ralraRex.Pricing.Client
{
    public class CachedPricingSchemaCompiler
    {
        public static byte[] CompileAndUpdate(long schemaId)
        {
            CachedPricingBl bl = new CachedPricingBl();
            byte[] compiled_schema = PricingSchemaCompiler.Compile(bl.GetFormulas(schemaId));
            bl.UpdateCalculationSequence(compiled_schema, schemaId);
            return compiled_schema;
        }
    }
}
