/*
 * Asset holding an object's name and a list of text entries, created from the editor's asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Object", menuName = "Normal object")]
public class WorldObject : ScriptableObject
{
    public string MyName;

    [Header("Insert object infomation below")]
    public Info[] objectInfo;

    [System.Serializable]
    public class Info
    {
        [TextArea(4, 8)]
        public string myText;
    }
}
