/*
 * Builds a formatted phone number as digits are typed. Non-digits are refused with (char)0, and
 * each accepted digit is placed by the current text length, adding the brackets, space and dash of
 * the pattern (555) 123-4567.
 */
using System;
using UnityEngine;

namespace TMPro
{

    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // Check for valid characters.
            if (ch < '0' || ch > '9')
                return (char)0;
            // The loop visits cases 0 up to the current length, and each one overwrites pos, so
            // only the case equal to the length changes text and the last one sets the caret.
            // Typing 555 from empty gives "(5" with pos 2, then "(55" with pos 3, then "(555) "
            // with pos 6.
            int IntendedPos = text.Length;

            for (int i = 0; i < IntendedPos + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == IntendedPos)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:

                        if (i == IntendedPos)
                            text = text + ch;
                        pos = 2;
                        break;
                    case 2:

                        if (i == IntendedPos)
                            text = text + ch;
                        pos = 3;
                        break;
                    case 3:

                        if (i == IntendedPos)
                            text = text + ch + ") ";
                        pos = 6;
                        break;
                    case 4:

                        // Cases 4, 5 and 9 insert the missing ") ", " " or "-" before the digit
                        // when text stops just short of a separator.
                        if (i == IntendedPos)
                            text = text + ") " + ch;
                        pos = 7;
                        break;
                    case 5:

                        if (i == IntendedPos)
                            text = text + " " + ch;
                        pos = 7;
                        break;
                    case 6:

                        if (i == IntendedPos)
                            text = text + ch;
                        pos = 7;
                        break;
                    case 7:

                        if (i == IntendedPos)
                            text = text + ch;
                        pos = 8;
                        break;
                    case 8:

                        // A length of 8, such as "(555) 12", becomes "(555) 123-" with the caret
                        // at 10, past the dash.
                        if (i == IntendedPos)
                            text = text + ch + "-";
                        pos = 10;
                        break;
                    case 9:

                        if (i == IntendedPos)
                            text = text + "-" + ch;
                        pos = 11;
                        break;
                    case 10:

                        if (i == IntendedPos)
                            text = text + ch;
                        pos = 11;
                        break;
                    case 11:

                        if (i == IntendedPos)
                            text = text + ch;
                        pos = 12;
                        break;
                    case 12:

                        if (i == IntendedPos)
                            text = text + ch;
                        pos = 13;
                        break;
                    case 13:

                        if (i == IntendedPos)
                            text = text + ch;
                        pos = 14;
                        break;

                }

            }

            // At length 14, a full "(555) 123-4567", no case matches, so text is unchanged while
            // pos is left at 14 and ch is still returned.
            return ch;

        }
    }
}
