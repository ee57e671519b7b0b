/*
 * Static helpers for NGUI labels. They shrink a label's scale so its one-line width fits a limit,
 * place a label, texture or sprite beside a reference label, and shorten a name with an ellipsis.
 * A label's displayed width is taken as relativeSize.x times localScale.x. The resize helpers
 * measure with lineWidth cleared and restore it afterwards. The positioning helpers assign the
 * target's localPosition directly.
 */
using UnityEngine;

public class CpLabel : MonoBehaviour
{
    /// <summary>
    /// Scratch vector shared by SetLabelPos_Auto and SetLabelPos; after a call it holds the
    /// position just assigned.
    /// </summary>
    public static Vector3 vTemp = new Vector3(0, 0, 0);

    /// <summary>
    /// LEFT and CENTER add the offset to x, RIGHT subtracts it. In the *FromLabel_Auto helpers only
    /// LEFT and RIGHT are handled, and CENTER or CNT put the target at x 0.
    /// </summary>
    public enum eSortType
    {
        LEFT = 0,
        RIGHT,
        CENTER,
        CNT
    };

    public static void ResizeLabel(UILabel label, float fMaxWidth = 0.0f)
    {
        if (label == null)
        {
            return;
        }

        // A zero limit falls back to the label's own lineWidth; if that is zero too there is
        // nothing to fit against and the label is left alone.
        if (fMaxWidth == 0.0f)
        {
            fMaxWidth = label.lineWidth;
        }

        if (fMaxWidth == 0.0f)
        {
            return;
        }

        int nSave = label.lineWidth;
        // Clearing lineWidth makes relativeSize report the unwrapped single-line width; the saved
        // value is put back at the end.
        label.lineWidth = 0;

        if (label.relativeSize.x * label.transform.localScale.x > fMaxWidth)
        {
            // Uniform scale chosen so the displayed width equals the limit: relativeSize.x 10 at
            // scale 30 is 300 wide, and a limit of 200 gives scale 20. Labels already within the
            // limit are not enlarged.
            float fChange = fMaxWidth / label.relativeSize.x;
            Vector3 vScale = new Vector3(fChange, fChange, label.transform.localScale.z);
            label.transform.localScale = vScale;
        }

        label.lineWidth = nSave;
    }

    /// <summary>
    /// X 축에 대해서만 Resize 시킵니다.
    /// </summary>
    /// <param name="label"></param>
    /// <param name="fMaxWidth"></param>
    public static void ResizeLabel_X(UILabel label, float fMaxWidth = 0.0f)
    {
        if (label == null)
        {
            return;
        }

        if (fMaxWidth == 0.0f)
        {
            fMaxWidth = label.lineWidth;
        }

        if (fMaxWidth == 0.0f)
        {
            return;
        }

        int nSave = label.lineWidth;
        label.lineWidth = 0;

        if (label.relativeSize.x * label.transform.localScale.x > fMaxWidth)
        {
            float fChange = fMaxWidth / label.relativeSize.x;
            // Only x shrinks, so the text narrows without getting shorter; y and z scale are kept.
            Vector3 vScale = new Vector3(fChange, label.transform.localScale.y, label.transform.localScale.z);
            label.transform.localScale = vScale;
        }

        label.lineWidth = nSave;
    }
    /// <summary>
    /// Y 축에 대해서만 Resize 시킵니다.
    /// </summary>
    /// <param name="label"></param>
    /// <param name="fMaxWidth"></param>
    public static void ResizeLabel_Y(UILabel label, float fMaxWidth = 0.0f)
    {
        if (label == null)
        {
            return;
        }

        if (fMaxWidth == 0.0f)
        {
            fMaxWidth = label.lineWidth;
        }

        int nSave = label.lineWidth;
        label.lineWidth = 0;

        // The test and ratio are the width ones, but only the y scale receives the ratio.
        if (label.relativeSize.x * label.transform.localScale.x > fMaxWidth)
        {
            float fChange = fMaxWidth / label.relativeSize.x;
            Vector3 vScale = new Vector3(label.transform.localScale.x, fChange, label.transform.localScale.z);
            label.transform.localScale = vScale;
        }

        label.lineWidth = nSave;
    }


    public static void SetLabelPos_Auto(CpLabel.eSortType type, UILabel ulDest, UILabel ulTarget, float fCompose)
    {
        if (ulDest == null || ulTarget == null)
        {
            return;
        }

        vTemp.Set(0.0f, 0.0f, 0.0f);
        float fWorkDist = 0.0f;

        //자기 자신이 들어가는 거리를 구함 
        vTemp = ulDest.transform.localPosition;
        // The target keeps its own y but takes dest's x and z, shifted along x by GetComposeDist.
        // Example: dest at x 0, 100 wide, fCompose 5: LEFT puts the target at x 105, RIGHT at
        // -105.
        vTemp.y = ulTarget.transform.localPosition.y;
        fWorkDist = GetComposeDist(type, ulDest, fCompose);

        switch (type)
        {
            case CpLabel.eSortType.LEFT: vTemp.x += fWorkDist; break;
            case CpLabel.eSortType.RIGHT: vTemp.x -= fWorkDist; break;
            case CpLabel.eSortType.CENTER: vTemp.x += fWorkDist; break;
        }

        ulTarget.transform.localPosition = vTemp;
    }

    /// <summary>
    /// UpperLabel : 1.0f, LowerLabel : 0.65f
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ulDest"></param>
    /// <param name="ulTarget"></param>
    /// <param name="fDist"></param>
    public static Vector3 SetLabelPos(CpLabel.eSortType type, UILabel ulDest, UILabel ulTarget, float fDist)
    {
        // A null ulDest returns the zero vector without moving the target.
        vTemp.Set(0.0f, 0.0f, 0.0f);

        if (ulDest == null)
        {
            return vTemp;
        }



        // Like SetLabelPos_Auto, but the caller supplies the whole x offset, the target keeps its
        // own y and z, and the position is also returned.
        vTemp = ulDest.transform.localPosition;
        vTemp.y = ulTarget.transform.localPosition.y;
        vTemp.z = ulTarget.transform.localPosition.z;


        switch (type)
        {
            case CpLabel.eSortType.LEFT: vTemp.x += fDist; break;
            case CpLabel.eSortType.RIGHT: vTemp.x -= fDist; break;
            case CpLabel.eSortType.CENTER: vTemp.x += fDist; break;


        }

        ulTarget.transform.localPosition = vTemp;


        return vTemp;


    }

    public static float GetComposeDist(CpLabel.eSortType type, UILabel ulDest, float fCompose)
    {
        float fDist = 0.0f;

        switch (type)
        {
            case CpLabel.eSortType.LEFT: fDist = ulDest.relativeSize.x * ulDest.transform.localScale.x + fCompose; break;
            case CpLabel.eSortType.RIGHT: fDist = ulDest.relativeSize.x * ulDest.transform.localScale.x + fCompose; break;
            // CENTER uses 65% of the width, e.g. 100 wide with fCompose 5 gives 70; CNT returns 0
            // without adding fCompose.
            case CpLabel.eSortType.CENTER: fDist = ulDest.relativeSize.x * ulDest.transform.localScale.x * 0.65f + fCompose; break;

        }



        return fDist;
    }




    /// <summary>
    /// The label's edge is its x plus width × pivotOffset.x; the texture's width is its
    /// localScale.x and its edge is offset the same way.
    /// </summary>
    public static void SetTexturePosFromLabel_Auto(CpLabel.eSortType type, UILabel ulRefer, UITexture utTarget, float fCompose = 0f)
    {

        Vector3 vecWork;


        //레이블의 폭을 구함   
        float labelWidth = ulRefer.relativeSize.x * ulRefer.transform.localScale.x;
        //레이블의 최근 x 좌표 
        float labelPosX = ulRefer.gameObject.transform.localPosition.x + (labelWidth * ulRefer.pivotOffset.x);

        //이미지레이블의 폭 
        float texturePosX = utTarget.gameObject.transform.localScale.x;
        //이미지레이블의 최근 x 좌표
        float textureLocalLocalPosX = utTarget.gameObject.transform.localPosition.x + (texturePosX * utTarget.pivotOffset.x);

        vecWork.x = 0.0f;
        vecWork.y = utTarget.gameObject.transform.localPosition.y;
        vecWork.z = utTarget.gameObject.transform.localPosition.z;

        if (type == CpLabel.eSortType.LEFT)
        {
            float texturePosWidth = textureLocalLocalPosX + texturePosX;
            // LEFT ends the texture fCompose short of the label's edge: label at x 0, texture 20
            // wide, both pivotOffset.x 0, fCompose 5 gives x -25, so it spans -25 to -5.
            vecWork.x = labelPosX - fCompose - (texturePosWidth - utTarget.gameObject.transform.localPosition.x);
        }

        else if (type == CpLabel.eSortType.RIGHT)
        {
            // RIGHT starts the texture's pivot-adjusted edge fCompose past the label's far end:
            // the same numbers with a 100-wide label give x 105.
            vecWork.x = labelPosX + labelWidth + fCompose + (utTarget.gameObject.transform.localPosition.x - textureLocalLocalPosX);
        }

        utTarget.transform.localPosition = vecWork;
    }//void SetTexturePosFromLabel_Auto( eSortType type , UILabel  ulRefer , UITexture utTarget , float fCompose )..





    /// <summary>
    /// Same placement with a label as target; its width is its localScale.x, not its text width.
    /// </summary>
    public static void SetLabelPosFromLabel_Auto(CpLabel.eSortType type, UILabel ulRefer, UILabel utTarget, float fCompose)
    {

        Vector3 vecWork;

        //레이블의 폭을 구함   
        float labelWidth = ulRefer.relativeSize.x * ulRefer.transform.localScale.x;
        //레이블의 최근 x 좌표 
        float labelPosX = ulRefer.gameObject.transform.localPosition.x + (labelWidth * ulRefer.pivotOffset.x);

        //이미지레이블의 폭 
        float texturePosX = utTarget.gameObject.transform.localScale.x;
        //이미지레이블의 최근 x 좌표
        float textureLocalLocalPosX = utTarget.gameObject.transform.localPosition.x + (texturePosX * utTarget.pivotOffset.x);

        vecWork.x = 0.0f;
        vecWork.y = utTarget.gameObject.transform.localPosition.y;
        vecWork.z = utTarget.gameObject.transform.localPosition.z;

        if (type == CpLabel.eSortType.LEFT)
        {
            float texturePosWidth = textureLocalLocalPosX + texturePosX;
            vecWork.x = labelPosX - fCompose - (texturePosWidth - utTarget.gameObject.transform.localPosition.x);
        }

        else if (type == CpLabel.eSortType.RIGHT)
        {
            vecWork.x = labelPosX + labelWidth + fCompose + (utTarget.gameObject.transform.localPosition.x - textureLocalLocalPosX);
        }

        utTarget.transform.localPosition = vecWork;
    }





    /// <summary>
    /// Same placement again for a sprite target, width again from localScale.x.
    /// </summary>
    public static void SetSpritePosFromLabel_Auto(CpLabel.eSortType type, UILabel ulRefer, UISprite ustTarget, float fCompose)
    {

        Vector3 vecWork;


        //레이블의 폭을 구함   
        float labelWidth = ulRefer.relativeSize.x * ulRefer.transform.localScale.x;
        //레이블의 최근 x 좌표 
        float labelPosX = ulRefer.gameObject.transform.localPosition.x + (labelWidth * ulRefer.pivotOffset.x);

        //이미지레이블의 폭 
        float texturePosX = ustTarget.gameObject.transform.localScale.x;
        //이미지레이블의 최근 x 좌표
        float textureLocalLocalPosX = ustTarget.gameObject.transform.localPosition.x + (texturePosX * ustTarget.pivotOffset.x);


        vecWork.x = 0.0f;
        vecWork.y = ustTarget.gameObject.transform.localPosition.y;
        vecWork.z = ustTarget.gameObject.transform.localPosition.z;


        if (type == CpLabel.eSortType.LEFT)
        {
            float texturePosWidth = textureLocalLocalPosX + texturePosX;
            vecWork.x = labelPosX - fCompose - (texturePosWidth - ustTarget.gameObject.transform.localPosition.x);

        }

        else if (type == CpLabel.eSortType.RIGHT)
        {
            vecWork.x = labelPosX + labelWidth + fCompose + (ustTarget.gameObject.transform.localPosition.x - textureLocalLocalPosX);

        }

        ustTarget.transform.localPosition = vecWork;

    }//void SetSpritePosFromLabel_Auto( eSortType type , UILabel  ulRefer , UISprite ustTarget , float fCompose )..

    /// <summary>
    /// Returns szName unchanged when the label wraps; otherwise it writes szName into label.text,
    /// measures it, and returns a shortened copy that the caller still has to assign.
    /// </summary>
    public static string NameSizeOver(UILabel label, string szName, float fMaxWidth)
    {

        // Label이 줄바꿈 상태이면 줄여서 출력 하지 않는다
        if (label.lineWidth != 0)
            return szName;

        label.text = szName;
        float fLabelWith = label.relativeSize.x * label.transform.localScale.x;
        if (fLabelWith > fMaxWidth)
        {
            // 한글자의 폭
            float tempsX = (int)(fLabelWith / szName.Length);
            // Average character width is truncated to whole units: 300 wide for 10 characters
            // gives 30. With a 200 limit nMax is 6, so the first 5 characters plus "..." come
            // back.
            int nMax = (int)(fMaxWidth / tempsX);

            szName = szName.Substring(0, nMax - 1);
            szName += "...";
        }

        return szName;

    }
}
