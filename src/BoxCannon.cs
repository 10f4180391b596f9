/*
 * Fires pooled cannon balls at fixed horizontal spacing as the cannon scrolls left past a moving
 * spawn threshold, placing each ball at a child spawn point.
 */
using UnityEngine;

public class BoxCannon : MonoBehaviour {
    public CannonBallDirection direction;
    public float interval = 8.0f;

    private string ballPath = "Prefabs/Etc/CannonBall";
    private float offset;
    private float nextSpawnX;
    private Transform spawnPoint;

    private void Awake() {
        offset = 0.0f;
    }

    /// <summary>
    /// The first threshold is 256 minus the local x modulo 64; for example, local x 100 gives 256 -
    /// 36 = 220. Start sets this value, so a SetOffset call made before Start is overwritten.
    /// </summary>
    private void Start() {
        // Defines initial spawn

        nextSpawnX = 256f - transform.localPosition.x % 64f;

        spawnPoint = this.FirstDescendantComponent<Transform>("SpawnPoint");
    }

    public void SetOffset(float offset) {
        nextSpawnX = 256f - transform.localPosition.x % 64f + offset;
    }

    private void Update() {
        float currentPosX = transform.position.x;

        // A ball spawns only while the cannon is right of -144. Each spawn moves the threshold
        // left by interval * 32, so the default 8 gives one shot every 256 units.
        if (currentPosX < nextSpawnX && currentPosX > -144f) {
            nextSpawnX -= interval * 32f;

            CannonBall ball = Service.goPooler.Get<CannonBall>(ballPath, GetParent());
            ball.transform.position = spawnPoint.position;
            ball.InitializeBall(direction, 2);
        }
    }

    /// <summary>
    /// Walks up the ancestors to the nearest one with a StageTileMap, so pooled balls are parented
    /// under the stage map rather than the cannon. Returns null if there is none.
    /// </summary>
    private GameObject GetParent() {
        for (Transform parent = transform.parent; parent != null; parent = parent.parent) {
            if (parent.GetComponent<StageTileMap>() != null) {
                return parent.gameObject;
            }
        }
        return null;
    }
}
