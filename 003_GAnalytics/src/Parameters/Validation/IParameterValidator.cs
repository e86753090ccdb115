/*
 * Declares a boolean validity check; the contravariant T lets a validator for a base type accept
 * derived types.
 */
namespace GAnalytics.Parameters.Validation
{
    public interface IParameterValidator<in T>
    {
        bool IsValid(T parameter);
    }
}
