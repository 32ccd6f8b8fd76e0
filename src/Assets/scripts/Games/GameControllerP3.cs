/*
 * Fills the Pick-3 board's result cards and result preview from the draw details. OnEnable records
 * the draw details present at start and, if the shared P3ResultSchema is empty, starts a coroutine
 * that fetches it. Update waits until that load has finished and new draw details have come in.
 * The load counts as finished even when the request fails, so the display is not held back.
 */
using System.Collections;
using Assets.scripts.OldResult;
using Models;
using Newtonsoft.Json;
using UnityEngine.Networking;
using static Static.Static_RuntimeVariable;
using static Static.Static_ServiceVariable;

namespace Assets.scripts.Games
{
    /// <summary>
    /// GameController of the Pick-3 board.
    /// </summary>
    public class GameControllerP3 : GameController
    {
        [UnityEngine.SerializeField] public OldResultCardF3[] _OldResultF3List;
        [UnityEngine.SerializeField] public ResultPreviewP3 _ResultPreviewP3;

        private GetGameDetails_Response shownDraw;
        private bool schemaLoaded;

        /// <summary>
        /// Draw details left from another game are not shown; the result schema is loaded once.
        /// </summary>
        void OnEnable()
        {
            shownDraw = Draw_Data;
            // A schema fetched by an earlier enable is reused without a new request.
            schemaLoaded = P3ResultSchema.Count > 0;
            if (!schemaLoaded)
                StartCoroutine(GetResultSchema());
        }

        /// <summary>
        /// The last draws' results show on the Pick-3 result cards, and the last one's breakdown on
        /// the result preview, whenever new draw details come in.
        /// </summary>
        void Update()
        {
            // Draw details are compared by reference. A null OldResultList leaves shownDraw
            // unchanged, so the same details are checked again on the next frame.
            if (!schemaLoaded || Draw_Data == shownDraw || Draw_Data.OldResultList == null)
                return;
            shownDraw = Draw_Data;
            // The loop stops at the shorter of the two lists; for example, five cards and three
            // results fill cards 0 to 2 and leave cards 3 and 4 unchanged.
            for (int i = 0; i < _OldResultF3List.Length && i < Draw_Data.OldResultList.Count; i++)
                _OldResultF3List[i].ShowResult(Draw_Data.OldResultList[i].Result, Draw_Data.OldResultList[i].DrawTime.ToString("hh:mm tt"));
            if (_ResultPreviewP3 != null)
            {
                // The preview shows the first entry of OldResultList and is hidden when the list
                // is empty.
                if (Draw_Data.OldResultList.Count > 0)
                    _ResultPreviewP3.PreviewResult(Draw_Data.OldResultList[0].Result, Draw_Data.OldResultList[0].Multiply, Draw_Data.OldResultList[0].DrawTime);
                else
                    _ResultPreviewP3.HidePreview();
            }
        }

        private IEnumerator GetResultSchema()
        {
            byte[] postData = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Common_Request));
            // The request is a GET, but it carries the common request serialised as UTF-8 JSON
            // through its upload handler.
            using (UnityWebRequest www = UnityWebRequest.Get(ServiceURL_P3ResultSchema))
            {
                www.timeout = ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(postData);
                www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);
                yield return www.SendWebRequest();
                // P3ResultSchema is left as it was when the request fails or the response reports
                // a false Status.
                if (www.error == null)
                {
                    var ResponseData = JsonConvert.DeserializeObject<Pick3Result_Response>(www.downloadHandler.text);
                    if (ResponseData.Status)
                        P3ResultSchema = ResponseData.datalist;
                }
            }
            // This runs after the request on every outcome, so Update stops waiting even without a
            // schema.
            schemaLoaded = true;
        }
    }
}
