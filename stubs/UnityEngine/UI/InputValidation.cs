// Stand-in for Unity: the character rules of the input fields' validation (integer, decimal, alphanumeric, name, e-mail).
namespace UnityEngine.UI
{
    internal static class InputValidation
    {
        /// <summary>The character as it may be added at the position under the validation, or 0 when it may not.</summary>
        internal static char Validate(InputField.CharacterValidation validation, string text, int pos, char ch)
        {
            switch (validation)
            {
                case InputField.CharacterValidation.Integer:
                    if (ch >= '0' && ch <= '9')
                        return ch;
                    return ch == '-' && pos == 0 && text.IndexOf('-') < 0 ? ch : '\0';
                case InputField.CharacterValidation.Decimal:
                    if (ch >= '0' && ch <= '9')
                        return ch;
                    if (ch == '-' && pos == 0 && text.IndexOf('-') < 0)
                        return ch;
                    return (ch == '.' || ch == ',') && text.IndexOf('.') < 0 && text.IndexOf(',') < 0 ? ch : '\0';
                case InputField.CharacterValidation.Alphanumeric:
                    return char.IsLetterOrDigit(ch) && ch < 128 ? ch : '\0';
                case InputField.CharacterValidation.Name:
                    if (char.IsLetter(ch))
                        return pos == 0 || text[pos - 1] == ' ' ? char.ToUpperInvariant(ch) : char.ToLowerInvariant(ch);
                    return (ch == ' ' || ch == '\'') && pos > 0 && text[pos - 1] != ' ' && text[pos - 1] != '\'' ? ch : '\0';
                case InputField.CharacterValidation.EmailAddress:
                    if (char.IsLetterOrDigit(ch) && ch < 128)
                        return ch;
                    if (ch == '@')
                        return text.IndexOf('@') < 0 ? ch : '\0';
                    // Any dot is taken here, even next to another dot; Unity's InputField refuses
                    // a dot when the character at or just after the position is already a dot.
                    return "!#$%&'*+-/=?^_`{|}~.".IndexOf(ch) >= 0 ? ch : '\0';
                default:
                    return ch;
            }
        }
    }
}
