/*
 * Sets the soldier material's main texture at start from StaticClass.characterIndex: 1 picks the
 * first texture, 2 the second, and any other value leaves it unchanged.
 */
using UnityEngine;

public class ChangeCharacter : MonoBehaviour
{
    public Material soldiermaterial;
    public Texture[] soldiertexture;


    void Start()
    {
        if (StaticClass.characterIndex == 1)
        {
            soldiermaterial.mainTexture = soldiertexture[0];
        }
        else if (StaticClass.characterIndex == 2)
        {
            soldiermaterial.mainTexture = soldiertexture[1];
        }
    }

    void Update()
    {

    }
}
