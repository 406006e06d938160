/*
 * Asks the GLM model to pull one option per button out of a text. It uses a function tool with one
 * required string property per button, then writes each extracted option into the matching
 * button's TextMeshPro label.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GlmUnity;
using TMPro;
using UnityEngine;

public class M_AIFillAnswer : MonoBehaviour
{
    public async Task<GameObject[]> FillAnswer (string TextNeedToDeal,GameObject[] Buttons)
    {
        //使用List接收SendData类型的对话数据
        List<SendData> chatHistory = new List<SendData>
        {
            new SendData("user",TextNeedToDeal)
        };
        
        GlmFunctionTool input = new GlmFunctionTool("input", "根据用户输入 提取文本中的选项。");
        for (int i = 0; i < Buttons.Length; i++)
        {
            // The names answer_0, answer_1 and so on follow the button indices, so the results map
            // back by index.
            input.AddProperty("answer_"+i, "string", "文本选项内容"+i, true);
        }
       
        
        SendData sendData = await GlmHandler.GenerateGlmResponse(chatHistory, 0.6f, new List<GlmTool>() {input});
        
        if (sendData.tool_calls != null)
        {
            // Only the first tool call is read. A missing answer_i key makes the Dictionary
            // indexer throw KeyNotFoundException.
            Dictionary<string, string> args = sendData.tool_calls[0].arguments_dict;
            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].GetComponentInChildren<TextMeshProUGUI>().text = args["answer_"+i];
            }

            // Returns the same array it received, with labels changed in place. Null means the
            // reply carried no tool call.
            return Buttons;
        }
        else
        {
            Debug.Log("提取选项信息失败");
            return null;
        }
    }
}
