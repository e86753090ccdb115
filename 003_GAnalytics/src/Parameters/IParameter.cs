/*
 * Declares parameters that render themselves as escaped strings, plus a contract for values sent
 * once that can be frozen.
 */
using Common.Tools;
using GAnalytics.Parameters.Validation;

namespace GAnalytics.Parameters
{
    public interface IParameter
    {
        string GetEscapedString();
    }
    
    /// <summary>
    /// T is constrained to implementations of this same interface.
    /// </summary>
    public interface IOnceSendParameter<out T> where T : IOnceSendParameter<T>
    {
        bool ShouldSend { get; set; }
        void Freeze();
        GoCartMonad.Maybe<IParameter> Value { get; }
    }
}
