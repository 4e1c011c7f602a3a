/*
 * Polls every frame until the saved put items "shengzi" and "shuitong" are both placed and both
 * gear objects are active. Once that holds, it calls onOpen, turns the gears, raises the rope,
 * bucket and water, slides guiziMove to x 213, and then disables itself.
 */
using UnityEngine;
using DG.Tweening;

public class ChilunPut : baseGuizi
{
    public GameObject chilun1;
    public GameObject chilun2;
    public putItem_op shengzi;
    public putItem_op shuitong;
    public Transform 绳子;
    public Transform 水桶;
    public Transform 水桶的水;
    public Transform guiziMove;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Check();
    }

    void Check()
    {
        if (SQLManager.GetInstance().GetPutItemState("shengzi", LevelInGame, sceneInGame)
            && SQLManager.GetInstance().GetPutItemState("shuitong", LevelInGame, sceneInGame)
            && chilun2.activeSelf
            && chilun1.activeSelf
            )
        {
            onOpen();
            chilun1.transform.DOLocalRotate(new Vector3(0, 0, 180), 1);
            chilun2.transform.DOLocalRotate(new Vector3(0, 0, 180), 1);
            绳子.DOLocalMoveY(221.3f, 0.5f);
            水桶.DOLocalMoveY(140.5f, 0.5f);
            水桶的水.DOLocalMoveY(151.3f, 0.5f);

            guiziMove.DOLocalMoveX(213, 1.2f);
            // Disabling the component stops Update, so this sequence runs once.
            GetComponent<ChilunPut>().enabled = false;
        }
    }
}
