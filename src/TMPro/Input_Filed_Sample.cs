/*
 * Two input validators for TextMeshPro fields. Both accept only the digits 0 to 9 and return the
 * character 0 for any other key. The digit validator appends the digit and moves pos on by one.
 * The phone validator builds a formatted number as the user types, adding a bracket, a space and a
 * dash at fixed lengths.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace TMPro
{
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                // The digit is appended at the end of the text whatever pos is.
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }

    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            if (ch < '0' || ch > '9')
                return (char)0;

            int length = text.Length;

            // The loop runs i from 0 to the current length, but text changes only when i equals
            // that length, so each call adds the digit with the formatting for that length. pos
            // ends as set by the last case reached. Typing 5551234567 into an empty field gives
            // "(555) 123-4567". At lengths 4, 5 and 9 the missing separator is added before the
            // digit. At length 14 or more no case changes the text, but ch is still returned.
            for (int i = 0; i < length + 1; ++i)
            {
                switch (i)
                {
                    // An empty field starts with "(" and the digit, putting pos at 2.
                    case 0:
                        if (i == length)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                            text += ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                            text += ch;
                        pos = 3;
                        break;
                    // The third area-code digit closes the bracket and adds a space, so the next
                    // digit goes at length 6.
                    case 3:
                        if (i == length)
                            text += ch + ") ";
                        pos = 6;
                        break;
                    case 4:
                        if (i == length)
                            text += ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                            text += " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text += ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text += ch;
                        pos = 8;
                        break;
                    // The third digit after the bracket adds the dash, so the next digit goes at
                    // length 10.
                    case 8:
                        if (i == length)
                            text += ch + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                            text += "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text += ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text += ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text += ch;
                        pos = 13;
                        break;
                    case 13:
                        if (i == length)
                            text += ch;
                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}
