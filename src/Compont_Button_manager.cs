/*
 * Declares an empty singleton class with no members of its own.
 */
using UnityEngine;

public class Compont_Button_manager : SigleManger<Compont_Button_manager>
{
    
}
