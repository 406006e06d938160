/*
 * Keeps a running conversation with the GLM model. Each call appends the player's message to
 * chatHistory, sends the whole history, stores the reply and returns its text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GlmUnity;
using TMPro;
using UnityEngine;

public class M_AIGenerateText : MonoBehaviour
{
    [Header("脚本")]
    private TextMeshProUGUI Txt_Hat;

    [Space] [Tooltip("玩家和GLM的历史对话记录以List<SendDat>格式保存")]
    public List<SendData> chatHistory = new List<SendData>();

    private void Awake()
    {
        Txt_Hat = GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// 发送玩家回答，生成信息
    /// </summary>
    /// <param name="input">玩家回答的字符串</param>
    /// <returns></returns>
    public async Task<string> SendPlayerResponseByString(string input)
    {
        //设置格式,加入栈中
        SendData playerSendDat = new SendData()
        {
            role = "user",
            content = input
        };
        // The full history is sent every time and grows by two entries per call, so earlier turns
        // stay in context for the next reply.
        chatHistory.Add(playerSendDat);
        
        //发送
        SendData sendData = await GlmHandler.GenerateGlmResponse(chatHistory, 0.6f);
        
        //保存到栈
        chatHistory.Add(sendData);

        Debug.Log(sendData.content);
        return sendData.content;
    }
}
