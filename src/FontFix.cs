/*
 * Prepares the letter glyphs of up to two Unity fonts when the component starts, so they are
 * already in each font's texture before text needs them. Start asks each assigned font to add
 * every character of lowerText and uppperText at each of the four sizes, all in one style, giving
 * up to sixteen requests.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontFix : MonoBehaviour { 

    public Font montserrat;
    public Font other;
    /// <summary>
    /// This one style is used for every request, so glyphs in other styles are not prepared here.
    /// </summary>
    public FontStyle style;

    /// <summary>
    /// Only characters in these two strings are requested; digits and punctuation are left out
    /// unless added.
    /// </summary>
    public string lowerText = "abcdefghijklmnopqrstuvwxyz";
    public string uppperText = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

    /// <summary>
    /// Glyphs are prepared separately for each size, so text drawn at any other size is not
    /// covered.
    /// </summary>
    public int size = 20;
    public int bigSize = 50;
    public int hugeSize = 200;
    public int megaSize = 500;

    // Use this for initialization
    void Start (){

        // Each request checks for null, so a font left unassigned in the Inspector is simply
        // skipped.
        if (montserrat != null) {
            montserrat.RequestCharactersInTexture (lowerText, size, style);
        }
        if (montserrat != null) {
            montserrat.RequestCharactersInTexture (uppperText, size, style);
        }

        if (montserrat != null) {
            montserrat.RequestCharactersInTexture (lowerText, bigSize, style);
        }
        if (montserrat != null) {
            montserrat.RequestCharactersInTexture (uppperText, bigSize, style);
        }

        if (montserrat != null) {
            montserrat.RequestCharactersInTexture (lowerText, hugeSize, style);
        }
        if (montserrat != null) {
            montserrat.RequestCharactersInTexture (uppperText, hugeSize, style);
        }

        if (montserrat != null) {
            montserrat.RequestCharactersInTexture (lowerText, megaSize, style);
        }
        if (montserrat != null) {
            montserrat.RequestCharactersInTexture (uppperText, megaSize, style);
        }


        // The same eight requests, in the same size order, for the second font.
        if (other != null) {
            other.RequestCharactersInTexture (lowerText, size, style);
        }
        if (other != null) {
            other.RequestCharactersInTexture (uppperText, size, style);
        }

        if (other != null) {
            other.RequestCharactersInTexture (lowerText, bigSize, style);
        }
        if (other != null) {
            other.RequestCharactersInTexture (uppperText, bigSize, style);
        }

        if (other != null) {
            other.RequestCharactersInTexture (lowerText, hugeSize, style);
        }
        if (other != null) {
            other.RequestCharactersInTexture (uppperText, hugeSize, style);
        }

        if (other != null) {
            other.RequestCharactersInTexture (lowerText, megaSize, style);
        }
        if (other != null) {
            other.RequestCharactersInTexture (uppperText, megaSize, style);
        }
    }
    
    // Update is called once per frame
    void Update () {
    
    }
}
