/*
 * Decodes the pt query value into a ParamTrasport, lets the t value choose which RoundButtons
 * drawing runs, and writes the bytes back as a PNG. An unknown t gets status 404 with no body.
 */
using System;
using System.Web;

namespace ZenvaLin.Round
{
    #region ImageHandler
    // Answers ZenvaLin_Round.axd?t=...&pt=... with the PNG image of a control's face.
    public class ImageHandler : IHttpHandler
    {
        public bool IsReusable
        {
            // One instance can serve many requests because the handler keeps no fields.
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            ParamTrasport pt = Common.getParamTrasport(context.Request.QueryString["pt"]);
            RoundButtons rb = new RoundButtons();
            byte[] image;
            switch (context.Request.QueryString["t"])
            {
                case "LEFT": image = rb.Left(pt); break;
                case "MIDDLE": image = rb.Middle(pt); break;
                case "RIGHT": image = rb.Right(pt); break;
                case "DDL": image = rb.DDL(pt); break;
                case "BUTTON": image = rb.Button(pt); break;
                // A missing t is null, matches no case and also lands here.
                default:
                    context.Response.StatusCode = 404;
                    return;
            }
            context.Response.ContentType = "image/png";
            context.Response.BinaryWrite(image);
        }
    }
    #endregion
}
