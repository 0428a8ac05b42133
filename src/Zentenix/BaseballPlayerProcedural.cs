/*
 * Applies one person's appearance data to a character's materials. It finds procedural materials
 * on child renderers, writes colors, textures and floats into them, and rebuilds their textures.
 * It then assigns materials to equipment renderers and sets the face and glove textures. Setup and
 * CoRebuildProceduralTextures both run CoSetup, which holds isRebuildProcessing for the whole
 * sequence, so IsProcessing stays true until the last step and while any material is still
 * generating. Materials are collected once per component. Bench roles share one uniform and cap
 * material per team through benchCharacterData: the first bench player stores its materials, and
 * later ones reuse them without rebuilding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 選手プレハブから取得したプロシージャルマテリアルに外部から値を代入して
    /// 実際に表示するテクスチャを生成するスクリプト.
    /// </summary>
    public class BaseballPlayerProcedural : MonoBehaviour
    {
        #region Instance members.

        /// <summary>
        /// Taken from the Uniform child's Uniform_ slot, or from the team's bench data for bench
        /// roles. Equipment with no specific rule also gets this material.
        /// </summary>
        private ProceduralMaterial uniformMaterial;
        /// <summary>
        /// Taken from Parts_Cap01, or from Parts_Helmet when no cap is found. That fallback is what
        /// sets isCatcher.
        /// </summary>
        private ProceduralMaterial uniformCapMaterial;
        /// <summary>
        /// Found on the Protect child. It is also handed to the catcher mask object in the scene
        /// repository.
        /// </summary>
        private ProceduralMaterial protectorMaterial;
        /// <summary>
        /// Found on the StadiumJacket child. It is also assigned to any Parts_sunglass renderer.
        /// </summary>
        private ProceduralMaterial managerMaterial;

        /// <summary>
        /// Looked up only for roles outside the bench range; for bench roles both stay null and
        /// SetFaceGloveTextures skips them.
        /// </summary>
        private Material faceMaterial;
        private Material gloveMaterial;

        private SkinnedMeshRenderer faceMeshRenderer;
        private SkinnedMeshRenderer gloveMeshRenderer;

        /// <summary>
        /// 捕手用のキャップならば True.
        /// </summary>
        private bool isCatcher;

        /// <summary>
        /// Makes StoreProceduralMaterials a one-time step, so later setups reuse the material
        /// instances already found.
        /// </summary>
        private bool proceduralMaterialStored = false;
        /// <summary>
        /// Set at the start of CoSetup and cleared at its end, which covers the wait inside
        /// RebuildProceduralTextures.
        /// </summary>
        private bool isRebuildProcessing = false;

        #endregion


        #region Public methods/properties in app.

        /// <summary>
        /// ユニフォームプロシージャルマテリアル.
        /// </summary>
        public ProceduralMaterial UniformMaterial { get {
            return uniformMaterial;
        } }


        /// <summary>
        /// StopAllCoroutines cancels any earlier run on this component, and any other coroutine
        /// started on it, so two runs do not write the same materials interleaved. Callers that do
        /// not yield can poll IsProcessing afterwards.
        /// </summary>
        public void Setup(IBaseballPersonalAppearanceData data, ConstBaseballScene.Role role, bool immediately)
        {
            StopAllCoroutines();
            StartCoroutine(CoSetup(data, role, immediately));
        }

        /// <summary>
        /// Yields until the nested CoSetup finishes, then keeps waiting a frame at a time while the
        /// flag is still set, for example by another run started through Setup. Unlike Setup, it
        /// does not stop coroutines already running.
        /// </summary>
        public IEnumerator CoRebuildProceduralTextures(IBaseballPersonalAppearanceData data, ConstBaseballScene.Role role, bool immediately)
        {
            yield return StartCoroutine(CoSetup(data, role, immediately));
            while(isRebuildProcessing){
                yield return null;
            }

            yield break;
        }

        #endregion



        #region Private methods/properties in Class.

        /// <summary>
        /// Order matters: materials must be stored before the rebuild reads the fields, and
        /// equipment renderers receive the materials only after their parameters are set.
        /// </summary>
        private IEnumerator CoSetup(IBaseballPersonalAppearanceData data, ConstBaseballScene.Role role, bool immediately)
        {
            isRebuildProcessing = true;
            StoreProceduralMaterials(data, role);
            yield return StartCoroutine(RebuildProceduralTextures(data, role, immediately));
            SetMaterialToEquipments(data);
            SetFaceGloveTextures(data);
            isRebuildProcessing = false;
        }

        /// <summary>
        /// Each material is skipped when it is null or still generating, so a material busy from an
        /// earlier call keeps its old values this time.
        /// </summary>
        private IEnumerator RebuildProceduralTextures(IBaseballPersonalAppearanceData data, ConstBaseballScene.Role role, bool immediately)
        {
            // A bench player whose team already stored its materials changes nothing at all,
            // including the protector and manager materials.
            if (RebuildBenchTextureSkipped(role)) {
                yield break;
            }

            if (!RebuildTextureSkipped(uniformMaterial)) {
                // The appearance data's textures are built first because the following SetTexture
                // calls read them.
                yield return StartCoroutine(data.BuildTextures());
                ProceduralUtility.SetTexture(uniformMaterial, "NumberBackPrint", data.UniformNumberBackTexture);
                ProceduralUtility.SetColor(uniformMaterial, "FirstColor", data.UniformColor1st);
                ProceduralUtility.SetColor(uniformMaterial, "SecondColor", data.UniformColor2nd);
                ProceduralUtility.SetColor(uniformMaterial, "ThirdColor", data.UniformColor3rd);
                // Only the Batter role shows the glove on the uniform texture; every other role
                // forces its transparency to 0.
                ProceduralUtility.SetFloat(uniformMaterial, "GloveTransparency", role == ConstBaseballScene.Role.Batter ? data.GloveTransparency : 0f);
                ProceduralUtility.SetColor(uniformMaterial, "GloveColor", data.GloveColor);
                ProceduralUtility.SetColor(uniformMaterial, "GloveLineColor", data.GloveLineColor);
                ProceduralUtility.SetFloat(uniformMaterial, "MudShirtsIntensity", data.MudIntensityUpper);
                ProceduralUtility.SetFloat(uniformMaterial, "MudPantsIntensity", data.MudIntensityLower);
                ProceduralUtility.SetColor(uniformMaterial, "MudColor", data.MudColor);
                ProceduralUtility.SetTexture(uniformMaterial, "TeamName", data.UniformTeamNameTexture);
                ProceduralUtility.SetColor(uniformMaterial, "ProtectColor", data.ProtectColor);
                ProceduralUtility.SetColor(uniformMaterial, "WristbandColor", data.WristBandColor);
                ProceduralUtility.SetTexture(uniformMaterial, "UniformMask", data.UniformMaskTexture);
                ProceduralUtility.SetTexture(uniformMaterial, "NameBackPrint", data.UniformNameBackTexture);
                ProceduralUtility.SetTexture(uniformMaterial, "Uniform", data.UniformTexture);
                ProceduralUtility.SetTexture(uniformMaterial, "Arm", data.ArmTexture);
                ProceduralUtility.SetColor(uniformMaterial, "UnderShirtColor", data.UnderShirtColor);
                ProceduralUtility.SetTexture(uniformMaterial, "UnderShirtMask", data.UnderShirtMaskTexture);
                ProceduralUtility.SetColor(uniformMaterial, "NameColor", data.NameColor);
                ProceduralUtility.SetVector(uniformMaterial, "FrontNumberOffset", data.FrontNumberOffset);
                ProceduralUtility.SetFloat(uniformMaterial, "FrontNumberTransparency", data.FrontNumberTransparency);
                ProceduralUtility.SetFloat(uniformMaterial, "UniformTransparency", data.UniformTransparency);
                ProceduralUtility.SetFloat(uniformMaterial, "BackNumberTransparency", data.BackNumberTransparency);
                float transparency = data.NameTransparency;
                // Only one of the two back-name layers stays visible. With NameTransparency 0.8
                // and a straight font, NameTransparency is set to 0 and NameNoWarpTransparency to
                // 0.8; otherwise the reverse happens.
                if (data.IsBackFontStraight) {
                    ProceduralUtility.SetFloat(uniformMaterial, "NameTransparency", 0.0f);
                    ProceduralUtility.SetFloat(uniformMaterial, "NameNoWarpTransparency", transparency);
                } else {
                    ProceduralUtility.SetFloat(uniformMaterial, "NameTransparency", transparency);
                    ProceduralUtility.SetFloat(uniformMaterial, "NameNoWarpTransparency", 0.0f);
                }
                ProceduralUtility.Rebuild(uniformMaterial, immediately);
            }

            // When the data supplies its own cap material, the procedural cap is left untouched,
            // and SetMaterialToEquipments puts the supplied material on caps and helmets instead.
            if (data.NpbCapMaterial == null) {
                if (!RebuildTextureSkipped(uniformCapMaterial)) {
                    // The catcher helmet gets only the three base colors; logo colors, cap
                    // textures and cap transparency are left as they are.
                    if (isCatcher) {
                        ProceduralUtility.SetColor(uniformCapMaterial, "FirstColor", data.UniformCapColor1st);
                        ProceduralUtility.SetColor(uniformCapMaterial, "SecondColor", data.UniformCapColor2nd);
                        ProceduralUtility.SetColor(uniformCapMaterial, "ThirdColor", data.UniformCapColor3rd);
                    } else {
                        ProceduralUtility.SetColor(uniformCapMaterial, "FirstColor", data.UniformCapColor1st);
                        ProceduralUtility.SetColor(uniformCapMaterial, "SecondColor", data.UniformCapColor2nd);
                        ProceduralUtility.SetColor(uniformCapMaterial, "ThirdColor", data.UniformCapColor3rd);
                        ProceduralUtility.SetColor(uniformCapMaterial, "LogoFirstColor", data.LogoColor1st);
                        ProceduralUtility.SetColor(uniformCapMaterial, "LogoSecondColor", data.LogoColor2nd);
                        ProceduralUtility.SetColor(uniformCapMaterial, "LogoThirdColor", data.LogoColor3rd);
                        ProceduralUtility.SetTexture(uniformCapMaterial, "TeamLogo", data.UniformTeamMarkTexture);
                        ProceduralUtility.SetTexture(uniformCapMaterial, "CapMetMask", data.HelmetMaskTexture);
                        ProceduralUtility.SetTexture(uniformCapMaterial, "CapMet", data.HelmetTexture);
                        ProceduralUtility.SetFloat(uniformCapMaterial, "CapTransparency", data.CapTransparency);
                    }
                    ProceduralUtility.Rebuild(uniformCapMaterial, immediately);
                }
            }

            //casher
            if (!RebuildTextureSkipped(protectorMaterial)) {
                // Parameters are written and rebuilt only when the stored FirstColor is not
                // approximately equal to UniformColor1st; when the two match, nothing is set or
                // rebuilt.
                Color currentColor = protectorMaterial.GetProceduralColor("FirstColor");
                if (!IsColorEquals(currentColor, data.UniformColor1st)) {   //もしプロテクト1カラーが違っていれば変更
                    ProceduralUtility.SetColor(protectorMaterial, "FirstColor", data.CatcherColor1st);
                    ProceduralUtility.SetColor(protectorMaterial, "SecondColor", data.CatcherColor2nd);
                    ProceduralUtility.Rebuild(protectorMaterial, immediately);
                }
                // The mask is set up whenever the protector material exists and is not busy,
                // whether or not it was rebuilt above.
                GameObject obj = BaseballObjectRepository.Instance.Get(ConstBaseballScene.Role.CatcherMask);
                if (obj != null){
                    BaseballCatcherMask mask = obj.GetComponent<BaseballCatcherMask>();
                    if (mask != null){
                        mask.Setup(protectorMaterial);
                    }
                }
            }

            if (!RebuildTextureSkipped(managerMaterial)) {
                ProceduralUtility.SetTexture(managerMaterial, "TeamLogo", data.UniformTeamMarkTexture);
                ProceduralUtility.SetColor(managerMaterial, "LogoFirstColor", data.LogoColor1st);
                ProceduralUtility.SetColor(managerMaterial, "LogoSecondColor", data.LogoColor2nd);
                ProceduralUtility.SetColor(managerMaterial, "LogoThirdColor", data.LogoColor3rd);
                // The manager logo reuses the cap transparency value.
                ProceduralUtility.SetFloat(managerMaterial, "LogoTransparency", data.CapTransparency);
                ProceduralUtility.Rebuild(managerMaterial, immediately);
            }

            // Runs after all parameters are written, so the stored team materials carry this bench
            // player's values. It does not wait for a rebuild that was started without the
            // immediately flag.
            StoreBenchUniformMaterial(role);
            yield break;
        }


        /// <summary>
        /// Returns true only for a bench role whose team already holds stored materials; every
        /// other role returns false.
        /// </summary>
        private bool RebuildBenchTextureSkipped(ConstBaseballScene.Role role)
        {
            if (IsBenchWarmer(role)) {
                BaseballTeamAppearanceData teamAppearance = GetTeamAppearanceData(role);
                if (teamAppearance != null) {
                    if (teamAppearance.benchCharacterData.proceduralMaterialStored) {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Only the first bench player of a team stores its materials. They are renamed with the
        /// role, such as "UniformMaterial @ " followed by the role, and the stored flag then blocks
        /// later players from storing.
        /// </summary>
        private void StoreBenchUniformMaterial(ConstBaseballScene.Role role)
        {
            if (IsBenchWarmer(role)) {
                BaseballTeamAppearanceData teamAppearance = GetTeamAppearanceData(role);
                if (teamAppearance != null) {
                    if (!teamAppearance.benchCharacterData.proceduralMaterialStored) {
                        uniformMaterial.name = string.Format("UniformMaterial @ {0}", role);
                        teamAppearance.benchCharacterData.uniformMaterial = uniformMaterial;
                        uniformCapMaterial.name = string.Format("UniformCapMaterial @ {0}", role);
                        teamAppearance.benchCharacterData.uniformCapMaterial = uniformCapMaterial;
                        teamAppearance.benchCharacterData.proceduralMaterialStored = true;
                    }
                }
            }
        }


        /// <summary>
        /// Bench players reuse the team's stored materials by swapping them into the Uniform_
        /// slots; all other materials are searched for on the children. Because the fields are then
        /// non-null, the later searches for them are skipped.
        /// </summary>
        private void StoreProceduralMaterials(IBaseballPersonalAppearanceData data, ConstBaseballScene.Role role)
        {
            if (proceduralMaterialStored) {
                return;
            }

            if (IsBenchWarmer(role)) {
                BaseballTeamAppearanceData teamAppearance = GetTeamAppearanceData(role);
                if (teamAppearance != null) {
                    if (teamAppearance.benchCharacterData.proceduralMaterialStored) {
                        uniformMaterial = teamAppearance.benchCharacterData.uniformMaterial;
                        SetMaterialToSkinnedMeshRenderer("Uniform", "Uniform_", uniformMaterial);
                        uniformCapMaterial = teamAppearance.benchCharacterData.uniformCapMaterial;
                        SetMaterialToSkinnedMeshRenderer("Parts_Cap01", "Uniform_", uniformCapMaterial);
                    }
                }
            }

            // NPC
            if (uniformMaterial == null) {
                // The "as" cast yields null when the found material is not procedural, and later
                // steps then skip it.
                uniformMaterial = FindMaterialInChildren("Uniform", "Uniform_") as ProceduralMaterial;
            }

            // キャッチャー以外の帽子.
            if (uniformCapMaterial == null) {
                uniformCapMaterial = FindMaterialInChildren("Parts_Cap01", "Uniform_") as ProceduralMaterial;
            }

            // キャッチャーの帽子.
            if (uniformCapMaterial == null) {
                // The catcher case is detected by the cap search failing. Cap material reused from
                // bench data therefore always leaves isCatcher false.
                uniformCapMaterial = FindMaterialInChildren("Parts_Helmet", "Uniform_") as ProceduralMaterial;
                isCatcher = true;
            }else{
                isCatcher = false;
            }

            // キャッチャーのマスク.
            protectorMaterial = FindMaterialInChildren("Protect", "Uniform_") as ProceduralMaterial;

            // 監督.
            managerMaterial = FindMaterialInChildren("StadiumJacket", "Uniform_") as ProceduralMaterial;

            // Face and glove materials come only from this character's own renderers, so bench
            // players never have them.
            if (!IsBenchWarmer(role)) {
                // NPC
                faceMaterial = FindMaterialInChildren("Face", "Face_base_01");
                gloveMaterial = FindMaterialInChildren("Uniform", "Glove_Fielder01");
            }

            proceduralMaterialStored = true;
        }

        /// <summary>
        /// Searches a child found by Transform.FindChild under this object and returns the first
        /// slot whose shared material name starts with the prefix. It reads from materials rather
        /// than sharedMaterials, which in Unity gives this renderer its own instances, so edits do
        /// not reach other characters sharing the asset. It returns null when no node, renderer or
        /// match is found.
        /// </summary>
        private Material FindMaterialInChildren(string nodeName, string materialName)
        {
            Transform nodeTransform = transform.FindChild(nodeName);
            if (nodeTransform != null) {
                SkinnedMeshRenderer render = nodeTransform.gameObject.GetComponent<SkinnedMeshRenderer>();
                if (render != null) {
                    for (int i = 0; i < render.sharedMaterials.Length; i++) {
                        // A null slot is logged with the node name and skipped, so the remaining
                        // slots are still searched.
                        if (render.sharedMaterials[i] == null) {
                            Debug.LogError("material is null[ " + nodeName + " ].");
                            continue;
                        }
                        if (render.sharedMaterials[i].name.StartsWith(materialName)) {
                            return render.materials[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// アバターの子要素に含まれる装備品に、リソースファイルを割り当てる.
        /// </summary>
        /// <param name="data"></param>
        private void SetMaterialToEquipments(IBaseballPersonalAppearanceData data)
        {
            // Includes inactive renderers (the true argument), so hidden equipment also gets the
            // right material.
            Material npbPlayerMaterial = data.NpbCapMaterial;

            SkinnedMeshRenderer[] equipmentParts = GetComponentsInChildren<SkinnedMeshRenderer>(true);
            foreach (var equipment in equipmentParts)
            {
                // The prefix checks run in order and the first match wins. Parts_Helmet_L,
                // Parts_Helmet_R and the catcher's Parts_Helmet all land here, before the general
                // Parts_ case further down.
                if (equipment.name.StartsWith("Parts_Helmet"))
                {
                    if (npbPlayerMaterial != null)
                    {
                        equipment.sharedMaterial = npbPlayerMaterial;
                    }
                    else
                    {
                        equipment.sharedMaterial = uniformCapMaterial;
                    }
                }
                else if (equipment.name.StartsWith("Parts_ProtectorMask"))
                {
                    equipment.sharedMaterial = protectorMaterial;
                }
                else if (equipment.name.StartsWith("Parts_Cap"))
                {
                    if (npbPlayerMaterial != null)
                    {
                        equipment.sharedMaterial = npbPlayerMaterial;
                    }
                    else
                    {
                        equipment.sharedMaterial = uniformCapMaterial;
                    }
                }
                else if (equipment.name.StartsWith("Parts_Hair") || equipment.name.StartsWith("Parts_Eyelash"))
                {
                    // Do noghting.
                }
                else if (equipment.name.StartsWith("Parts_sunglass"))
                {
                    equipment.sharedMaterial = managerMaterial;
                }
                else if (equipment.name.StartsWith("Parts_mask") || equipment.name.StartsWith("Parts_ballBag") || equipment.name.StartsWith("Parts_Glasses"))
                {
                    // Do noghting.
                }
                else if (equipment.name.StartsWith("Parts_") == true)
                {
                    equipment.sharedMaterial = uniformMaterial;
                }
            }
        }

        /// <summary>
        /// フェイスとグローブテクスチャを設定する
        /// </summary>
        /// <param name="data"></param>
        private void SetFaceGloveTextures(IBaseballPersonalAppearanceData data)
        {
            if (faceMaterial != null && data.FaceTexture != null)
            {
                faceMaterial.mainTexture = data.FaceTexture;
            }
            if (gloveMaterial != null && data.GloveTexture != null)
            {
                gloveMaterial.mainTexture = data.GloveTexture;
            }
        }

        /// <summary>
        /// SkinnedMeshRendererのマテリアルを差し替える.
        /// </summary>
        /// <param name="nodeName"></param>
        /// <param name="materialName"></param>
        /// <param name="material"></param>
        private void SetMaterialToSkinnedMeshRenderer(string nodeName, string materialName, Material material)
        {
            // Every slot whose name starts with the prefix is replaced, not just the first one.
            // Unity's sharedMaterials returns a copy, so the edited array must be assigned back
            // for the change to take effect.
            Transform nodeTransform = transform.FindChild(nodeName);
            if (nodeTransform != null) {
                SkinnedMeshRenderer render = nodeTransform.gameObject.GetComponent<SkinnedMeshRenderer>();
                if (render != null) {
                    Material[] materials = render.sharedMaterials;
                    for (int i = 0; i < materials.Length; i++) {
                        if (materials[i].name.StartsWith(materialName)) {
                            materials[i] = material;
                        }
                    }
                    render.sharedMaterials = materials;
                }
            }
        }

        /// <summary>
        /// Compares each of r, g, b and a with Mathf.Approximately, so tiny float differences count
        /// as equal.
        /// </summary>
        private bool IsColorEquals(Color lhs, Color rhs)
        {
            return Mathf.Approximately(lhs.r, rhs.r)
                && Mathf.Approximately(lhs.g, rhs.g)
                && Mathf.Approximately(lhs.b, rhs.b)
                && Mathf.Approximately(lhs.a, rhs.a);
        }

        /// <summary>
        /// This check relies on the Role enum order: every value from ChangingBatterHome1st through
        /// CoachBatterVisit_3b counts as bench.
        /// </summary>
        private bool IsBenchWarmer(ConstBaseballScene.Role role)
        {
            return ((ConstBaseballScene.Role.ChangingBatterHome1st <= role) &&
                     (role <= ConstBaseballScene.Role.CoachBatterVisit_3b));
        }

        /// <summary>
        /// Splits the bench range into a home half and a visitor half. A role outside both is
        /// logged as an error and falls back to the home team's data.
        /// </summary>
        private BaseballTeamAppearanceData GetTeamAppearanceData(ConstBaseballScene.Role role)
        {
            if ((ConstBaseballScene.Role.ChangingBatterHome1st <= role) && (role <= ConstBaseballScene.Role.CoachBatterHome_3b)) {
                return BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;
            } else if ((ConstBaseballScene.Role.ChangingBatterVisit1st <= role) && (role <= ConstBaseballScene.Role.CoachBatterVisit_3b)) {
                return BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
            }

            Debug.LogError("not supported role[ " + role + " ].");
            return BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;
        }


        /// <summary>
        /// Null and still-generating materials are both treated as skip, so callers never write to
        /// a material mid-generation.
        /// </summary>
        private bool RebuildTextureSkipped(ProceduralMaterial material)
        {
            if (material == null) {
                return true;
            }
            if (material.isProcessing) {
                return true;
            }
            return false;
        }


        /// <summary>
        /// True while CoSetup is running or while any of the four procedural materials is still
        /// generating; callers of Setup can poll this until it is false.
        /// </summary>
        public bool IsProcessing {
            get {
                if (isRebuildProcessing) {
                    return true;
                }
                if (uniformMaterial!=null && uniformMaterial.isProcessing ) {
                    return true;
                }
                if (uniformCapMaterial!=null && uniformCapMaterial.isProcessing ) {
                    return true;
                }
                if (protectorMaterial!=null && protectorMaterial.isProcessing ) {
                    return true;
                }
                if (managerMaterial!=null && managerMaterial.isProcessing ) {
                    return true;
                }
                return false;
            }
        }

        #endregion
    }
}
