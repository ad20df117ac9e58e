/*
 * Scrolls its texture along y over time and, when UbhGameManager's m_scaleToFit is set, scales
 * itself to the camera view.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class UbhBackground : UbhMonoBehaviour
{
    [SerializeField]
    [FormerlySerializedAs("_Speed")]
    float m_speed = 0.1f;

    Vector2 m_offset = UbhUtil.VECTOR2_ZERO;
    const string TEX_OFFSET_PROPERTY = "_MainTex";

    void Start()
    {
        UbhGameManager gameManager = FindObjectOfType<UbhGameManager>();

        if (gameManager != null)
        {
            if (gameManager.m_scaleToFit)
            {
                Vector2 vec2 = Camera.main.ViewportToWorldPoint(UbhUtil.VECTOR2_ONE);
                Vector2 scale = vec2 * 2;
                transform.localScale = scale;
            }
        }
    }

    void Update()
    {
        // The value wraps into 0 to 1, so at speed 0.1 after 12 seconds the offset is 0.2; it is
        // set on the shared material, so every renderer using it scrolls.
        float offW = Mathf.Repeat(Time.time * m_speed, 1);

        m_offset.x = 0;
        m_offset.y = offW;

        GetComponent<Renderer>().sharedMaterial.SetTextureOffset(TEX_OFFSET_PROPERTY, m_offset);
    }
}
