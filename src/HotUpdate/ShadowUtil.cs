/*
 * Computes cascaded shadow data for a directional light in Unity and publishes it to shaders as
 * global properties. The slice methods split the camera's view range and fit a light-space box and
 * a culling sphere to each slice. They write the light camera's position, orthographic parameters
 * and tile offsets into ShadowSliceData, and the bake variants also write world-space corner sets,
 * which FilterShadowRenderObject can test colliders against. GetShadowResolutionAtlas sizes the
 * atlas and tiles. GetShadowTransform builds a world-to-texture matrix that ApplySliceTransform
 * narrows to one tile, and RefreshShaderProperty and RefreshShadowOffset upload the results. The
 * slice methods share static scratch arrays, so each call overwrites the previous call's
 * intermediate corners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate
{
    public static class ShadowUtil
    {
        /// <summary>
        /// Upper bound on cascades. It sizes every per-cascade scratch array here and matches the
        /// four entries that RefreshShaderProperty uploads.
        /// </summary>
        public  const int MAX_CASCADED_COUNT = 4;
        /// <summary>
        /// Padding in light-local units added to each side of cascade i's box as ShadowBoxOffset *
        /// (i + 1) in the cascaded ComputeShadowSliceData. With 0.5, the four cascades grow by 0.5,
        /// 1, 1.5 and 2. It is mutable and is read on every call.
        /// </summary>
        public static float ShadowBoxOffset = 0.5f;
        
        /// <summary>
        /// Set once in the static constructor and used for every shadow texture handed out by
        /// GetTemporaryShadowTexture.
        /// </summary>
        private static readonly RenderTextureFormat SHADOWMAP_FORMAT;
        private static readonly bool FORCE_SHADOW_POINT_SAMPLING;
        
        /// <summary>
        /// Property IDs are looked up once, so the Shader.SetGlobal calls made on each refresh pass
        /// integers instead of strings.
        /// </summary>
        private static readonly int WORLD_TO_SHADOW = Shader.PropertyToID("_MainLightWorldToShadow");
        private static readonly int SHADOW_PARAMS = Shader.PropertyToID("_MainLightShadowParams");
        private static readonly int CASCADE_SHADOW_BIAS_SCALE = Shader.PropertyToID("_CascadeShadowBiasScale");
        private static readonly int CASCADE_SHADOW_SPLIT_SPHERES0 = Shader.PropertyToID("_CascadeShadowSplitSpheres0");
        private static readonly int CASCADE_SHADOW_SPLIT_SPHERES1 = Shader.PropertyToID("_CascadeShadowSplitSpheres1");
        private static readonly int CASCADE_SHADOW_SPLIT_SPHERES2 = Shader.PropertyToID("_CascadeShadowSplitSpheres2");
        private static readonly int CASCADE_SHADOW_SPLIT_SPHERES3 = Shader.PropertyToID("_CascadeShadowSplitSpheres3");
        private static readonly int CASCADE_SHADOW_SPLIT_SPHERE_RADII = Shader.PropertyToID("_CascadeShadowSplitSphereRadii");
        private static readonly int SHADOW_OFFSET0 = Shader.PropertyToID("_MainLightShadowOffset0");
        private static readonly int SHADOW_OFFSET1 = Shader.PropertyToID("_MainLightShadowOffset1");
        private static readonly int SHADOW_OFFSET2 = Shader.PropertyToID("_MainLightShadowOffset2");
        private static readonly int SHADOW_OFFSET3 = Shader.PropertyToID("_MainLightShadowOffset3");
        private static readonly int SHADOWMAP_SIZE = Shader.PropertyToID("_MainLightShadowmapSize");
        
        /// <summary>
        /// Scratch buffer for Shader.SetGlobalMatrixArray. It always holds four matrices, copied
        /// from the slice data on each refresh.
        /// </summary>
        private static readonly Matrix4x4[] MAIN_LIGHT_SHADOW_MATRICES = new Matrix4x4[MAX_CASCADED_COUNT];
        /// <summary>
        /// Per-cascade corner sets reused across calls. FRUSTUMS holds world-space cascade corners,
        /// and LIGHT_SPACE_FRUSTUMS holds the same corners in the light transform's local space.
        /// Each call overwrites them, so their contents last only until the next call.
        /// </summary>
        private static readonly FrustumCorners[] LIGHT_SPACE_FRUSTUMS;
        private static readonly FrustumCorners[] FRUSTUMS;
        /// <summary>
        /// Per-cascade near and far split distances from the camera. Only the 2- and 4-cascade
        /// branches write them, so for other counts they keep whatever an earlier call stored, or
        /// zero.
        /// </summary>
        private static readonly float[] NEAR_SPLIT = new float[MAX_CASCADED_COUNT];
        private static readonly float[] FAR_SPLIT = new float[MAX_CASCADED_COUNT];
        /// <summary>
        /// Holds the eight corner values of one axis so that Mathf.Min and Mathf.Max can scan them
        /// without allocating a new array each time.
        /// </summary>
        private static readonly float[] FLOAT_ARRAY = new float[8];

        /// <summary>
        /// Runs once before the class is first used. The format and filter checks therefore query
        /// SystemInfo a single time, and all corner arrays exist before any slice computation
        /// writes into them.
        /// </summary>
        static ShadowUtil()
        {
            // Picks the native shadow-map format when the device supports it and is not OpenGL ES
            // 2, otherwise a plain depth format.
            SHADOWMAP_FORMAT = (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Shadowmap) &&
                                SystemInfo.graphicsDeviceType != GraphicsDeviceType.OpenGLES2)
                ? RenderTextureFormat.Shadowmap
                : RenderTextureFormat.Depth;

            // On Metal, when the active graphics tier defines
            // UNITY_METAL_SHADOWS_USE_POINT_FILTERING, shadow textures get point filtering instead
            // of bilinear.
            FORCE_SHADOW_POINT_SAMPLING = SystemInfo.graphicsDeviceType == GraphicsDeviceType.Metal &&
                                          GraphicsSettings.HasShaderDefine(Graphics.activeTier,
                                              BuiltinShaderDefine.UNITY_METAL_SHADOWS_USE_POINT_FILTERING);


            FRUSTUMS = new FrustumCorners[MAX_CASCADED_COUNT];
            LIGHT_SPACE_FRUSTUMS = new FrustumCorners[MAX_CASCADED_COUNT];
            // Each cascade gets its own four near and four far corner slots.
            // Camera.CalculateFrustumCorners and the light-space transforms fill them later in
            // place.
            for (int i = 0; i < MAX_CASCADED_COUNT; i++)
            {
                FRUSTUMS[i] = new FrustumCorners()
                {
                    FarCorners = new Vector3[4],
                    NearCorners = new Vector3[4],
                };
                
                LIGHT_SPACE_FRUSTUMS[i] = new FrustumCorners()
                {
                    FarCorners = new Vector3[4],
                    NearCorners = new Vector3[4],
                };
            }
        }

        /// <summary>
        /// Takes a texture from Unity's temporary pool, so the caller must return it with
        /// RenderTexture.ReleaseTemporary. bits is the depth buffer precision requested.
        /// </summary>
        public static RenderTexture GetTemporaryShadowTexture(int width, int height, int bits)
        {
            var shadowmap = RenderTexture.GetTemporary(width, height, bits, SHADOWMAP_FORMAT);
            shadowmap.filterMode = FORCE_SHADOW_POINT_SAMPLING ? FilterMode.Point : FilterMode.Bilinear;
            // Clamp keeps samples that fall past the texture edge from wrapping around to the
            // opposite side.
            shadowmap.wrapMode = TextureWrapMode.Clamp;
            return shadowmap;
        }
        
        /// <summary>
        /// Finds the largest size, halving from the shorter side, at which at least tileCount
        /// square tiles fit. The count is evaluated left to right in integers as ((w / r) * h) / r.
        /// Example: 2048 by 2048 with 4 tiles starts at r 2048 with count 1, halves to 1024 with
        /// count 4, and returns 1024. A tileCount of 1 or less returns the shorter side unchanged.
        /// </summary>
        public static int GetMaxTileResolutionInAtlas(int atlasWidth, int atlasHeight, int tileCount)
        {
            var resolution = Mathf.Min(atlasWidth, atlasHeight);
            var currentTileCount = atlasWidth / resolution * atlasHeight / resolution;
            while (currentTileCount < tileCount)
            {
                // tileCount has to be reachable before resolution halves to zero, because the next
                // division by zero throws DivideByZeroException.
                resolution >>= 1;
                currentTileCount = atlasWidth / resolution * atlasHeight / resolution;
            }

            return resolution;
        }

        /// <summary>
        /// Publishes half-texel offsets for four taps around a sample point, plus the shadow map's
        /// size. Example: a 2048 by 1024 map has texels of 1/2048 and 1/1024, so the taps sit
        /// ±1/4096 in u and ±1/2048 in v from the centre.
        /// </summary>
        public static void RefreshShadowOffset(int shadowmapWidth,int shadowmapHeight)
        {
            float invShadowAtlasWidth = 1.0f / shadowmapWidth;
            float invShadowAtlasHeight = 1.0f / shadowmapHeight;
            float invHalfShadowAtlasWidth = 0.5f * invShadowAtlasWidth;
            float invHalfShadowAtlasHeight = 0.5f * invShadowAtlasHeight;
            // The four offsets cover the diagonal neighbours in the order (−,−), (+,−), (−,+),
            // (+,+).
            Shader.SetGlobalVector(SHADOW_OFFSET0,new Vector4(-invHalfShadowAtlasWidth, -invHalfShadowAtlasHeight, 0.0f, 0.0f));
            Shader.SetGlobalVector(SHADOW_OFFSET1,new Vector4(invHalfShadowAtlasWidth, -invHalfShadowAtlasHeight, 0.0f, 0.0f));
            Shader.SetGlobalVector(SHADOW_OFFSET2,new Vector4(-invHalfShadowAtlasWidth, invHalfShadowAtlasHeight, 0.0f, 0.0f));
            Shader.SetGlobalVector(SHADOW_OFFSET3,new Vector4(invHalfShadowAtlasWidth, invHalfShadowAtlasHeight, 0.0f, 0.0f));
            // Packs the inverse size into xy and the size in texels into zw.
            Shader.SetGlobalVector(SHADOWMAP_SIZE,new Vector4(invShadowAtlasWidth, invShadowAtlasHeight, shadowmapWidth, shadowmapHeight));
        }
        
        /// <summary>
        /// Returns the atlas width in x, its height in y and the tile resolution in z. With two
        /// cascades the height is halved so the two tiles sit side by side. Example: 2048 with 2
        /// cascades gives 1024 tiles on a 2048 by 1024 atlas, and 4 cascades give 1024 tiles on
        /// 2048 by 2048.
        /// </summary>
        public static Vector3Int GetShadowResolutionAtlas(int maxShadowResolution)
        {
            var resolution = GetMaxTileResolutionInAtlas(maxShadowResolution, maxShadowResolution, QualitySettings.shadowCascades);
            var shadowWidth = maxShadowResolution;
            var shadowHeight = QualitySettings.shadowCascades == 2 ? maxShadowResolution >> 1 : maxShadowResolution;

            return new Vector3Int(shadowWidth, shadowHeight, resolution);
        }

        /// <summary>
        /// Narrows a matrix whose output is in 0..1 texture space to this slice's tile. x and y are
        /// scaled by tile size over atlas size and shifted by the tile offset. Example: Resolution
        /// 1024, OffsetX 1024 and OffsetY 0 on a 2048 by 1024 atlas give m00 0.5, m11 1, m03 0.5
        /// and m13 0, so u from 0 to 1 maps to 0.5 to 1. It multiplies in place, so run it once per
        /// fresh ShadowTransform, after Resolution and the offsets are set.
        /// </summary>
        public static void ApplySliceTransform(ref ShadowSliceData shadowSliceData, int atlasWidth, int atlasHeight)
        {
            Matrix4x4 sliceTransform = Matrix4x4.identity;
            float oneOverAtlasWidth = 1.0f / atlasWidth;
            float oneOverAtlasHeight = 1.0f / atlasHeight;
            sliceTransform.m00 = shadowSliceData.Resolution * oneOverAtlasWidth;
            sliceTransform.m11 = shadowSliceData.Resolution * oneOverAtlasHeight;
            sliceTransform.m03 = shadowSliceData.OffsetX * oneOverAtlasWidth;
            sliceTransform.m13 = shadowSliceData.OffsetY * oneOverAtlasHeight;

            // Apply shadow slice scale and offset
            shadowSliceData.ShadowTransform = sliceTransform * shadowSliceData.ShadowTransform;
        }
        
        //计算出从世界空间到ShadowMap空间的变换矩阵
        public static Matrix4x4 GetShadowTransform(Matrix4x4 proj, Matrix4x4 view)
        {
            // Negating the third row flips clip-space depth so it matches a reversed depth buffer.
            // proj is a struct passed by value, so the caller's matrix is unchanged.
            if (SystemInfo.usesReversedZBuffer)
            {
                proj.m20 = -proj.m20;
                proj.m21 = -proj.m21;
                proj.m22 = -proj.m22;
                proj.m23 = -proj.m23;
            }

            var worldToShadow = proj * view;
            // Maps clip space −1..1 to 0..1 on x, y and z. With w equal to 1, as in an
            // orthographic projection, clip x −1 becomes 0.5·(−1)+0.5 = 0 and +1 becomes 1. It
            // multiplies on the left of proj*view, so it acts on clip coordinates.
            Matrix4x4 textureScaleAndBias = Matrix4x4.identity;
            textureScaleAndBias.m00 = 0.5f;
            textureScaleAndBias.m11 = 0.5f;
            textureScaleAndBias.m22 = 0.5f;
            textureScaleAndBias.m03 = 0.5f;
            textureScaleAndBias.m23 = 0.5f;
            textureScaleAndBias.m13 = 0.5f;
            worldToShadow = textureScaleAndBias * worldToShadow;
            return worldToShadow;
        }
        
        /// <summary>
        /// Returns true only when p lies strictly on the positive side of every plane. For planes
        /// from GeometryUtility.CalculateFrustumPlanes, whose normals face inward, that means
        /// inside the camera frustum. It stops at the first rejecting plane, a point exactly on a
        /// plane counts as outside, and an empty array returns true.
        /// </summary>
        public static bool IsPointInFrustum(Vector3 p, Plane[] planes)
        {
            for (int i = 0, length = planes.Length; i < length; i++)
            {
                if (!planes[i].GetSide(p))
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Finds the point on the line start + dir·y that is equally far from p0 and p7. Setting
        /// |c−p0|² = |c−p7|² gives c·(p0−p7) = (|p0|²−|p7|²)/2, which is k. Substituting c gives y
        /// = (k − start·(p0−p7)) / (dir·(p0−p7)), where m, n and o are the components of p0−p7.
        /// When dir is perpendicular to p0−p7 the divisor is zero and the float result is infinite
        /// or NaN.
        /// </summary>
        private static void CalculateCenterAndRadius1(Vector3 p0, Vector3 p7, Vector3 start, Vector3 dir, ref Vector3 center, ref float radius)
        {
            float k = (p0.x * p0.x + p0.y * p0.y + p0.z * p0.z - p7.x * p7.x - p7.y * p7.y - p7.z * p7.z) * 0.5f;
            float m = p0.x - p7.x;
            float n = p0.y - p7.y;
            float o = p0.z - p7.z;
            float aa = start.x * m;
            float xx = dir.x * m;
            float yy = start.y * n;
            float ww = dir.y * n;
            float zz = start.z * o;
            float bb= dir.z * o;
            float y = (k - aa - yy - zz) / (xx + ww + bb);
            center = start + dir * y;
            radius = Vector3.Distance(center, p0);
        }

        /// <summary>
        /// Finds the sphere through four points. Each point pair gives a plane (pa−pb)·c =
        /// (|pa|²−|pb|²)/2, and the pairs used are p1−p2, p3−p4 and p2−p3. tem22 is the determinant
        /// of that 3x3 system, and tem23 to tem25 are the determinants with the x, y or z column
        /// replaced by the right-hand sides. The centre follows by Cramer's rule, and the radius is
        /// its distance to p1.
        /// </summary>
        private static void CalculateCentreAndRadius( Vector3 p1,  Vector3 p2,  Vector3 p3,  Vector3 p4, ref Vector3 center, ref float radius) 
        {
            var temp1 = p1[0] - p2[0];
            var temp2 = p1[1] - p2[1];
            var temp3 = p1[2] - p2[2];
            var temp4 = p3[0] - p4[0];
            var temp5 = p3[1] - p4[1];
            var temp6 = p3[2] - p4[2];
            var temp7 = p2[0] - p3[0];
            var temp8 = p2[1] - p3[1];
            var temp9 = p2[2] - p3[2];
            var tem10 = p1[0] * p1[0] - p2[0] * p2[0];
            var tem11 = p1[1] * p1[1] - p2[1] * p2[1];
            var tem12 = p1[2] * p1[2] - p2[2] * p2[2];
            var tem13 = p3[0] * p3[0] - p4[0] * p4[0];
            var tem14 = p3[1] * p3[1] - p4[1] * p4[1];
            var tem15 = p3[2] * p3[2] - p4[2] * p4[2];
            var tem16 = p2[0] * p2[0] - p3[0] * p3[0];
            var tem17 = p2[1] * p2[1] - p3[1] * p3[1];
            var tem18 = p2[2] * p2[2] - p3[2] * p3[2];
            // Right-hand sides: half the difference of squared lengths for each pair.
            var tem19 = (tem10 + tem11 + tem12) / 2f;
            var tem20 = (tem13 + tem14 + tem15) / 2f;
            var tem21 = (tem16 + tem17 + tem18) / 2f;
            var tem22 = temp1 * temp5 * temp9 + temp7 * temp2 * temp6 + temp3 * temp4 * temp8 - (temp7 * temp5 * temp3 + temp4 * temp2 * temp9 + temp1 * temp8 * temp6);
            var tem23 = (tem19 * temp5 * temp9) + (temp2 * temp6 * tem21) + (temp3 * tem20 * temp8) - (temp3 * temp5 * tem21 + temp6 * temp8 * (tem19) + temp9 * temp2 * (tem20));
            var tem24 = (temp1 * tem20 * temp9) + (temp7 * temp6 * (tem19)) + (temp3 * temp4 * (tem21)) - (temp3 * tem20 * temp7 + temp9 * temp4 * (tem19) + temp1 * temp6 * (tem21));
            var tem25 = (temp1 * temp5 * (tem21)) + (temp7 * temp2 * (tem20)) + (tem19 * temp4 * temp8) - (temp7 * temp5 * tem19 + temp1 * tem20 * temp8 + tem21 * temp2 * temp4);

            // A zero determinant means the points are coplanar or repeated, so no unique sphere
            // passes through them, and the result becomes the origin with radius 0. Only an exact
            // zero is caught.
            if (tem22 == 0)
            {
                center = default;
                radius = 0;
            }
            else
            {
                center = new Vector3(tem23 / tem22, tem24 / tem22, tem25 / tem22);

                radius = Mathf.Sqrt((p1[0] - center[0]) * (p1[0] - center[0]) + (p1[1] - center[1]) * (p1[1] - center[1]) + (p1[2] - center[2]) * (p1[2] - center[2]));
            }
        }

        /// <summary>
        /// Fits one light box around the camera's view from its near plane to
        /// QualitySettings.shadowDistance, using cascade slot 0 of the shared scratch arrays. It
        /// writes only LightCameraWorldPosition and LightCameraOrthParam. The centre is halfway
        /// between the averages of the near and far corners, and the radius is the larger distance
        /// from that centre to near or far corner 0.
        /// </summary>
        public static void ComputeShadowSliceData(Light light, Camera camera, ref ShadowSliceData shadowSliceData)
        {
            float shadowFarClip = QualitySettings.shadowDistance;
            float nearClipPlane = camera.nearClipPlane;
            // CalculateFrustumCorners returns corners in the camera's local space at the given
            // distance; the loop below moves them into world space.
            camera.CalculateFrustumCorners(new Rect(0,0,1,1), nearClipPlane,Camera.MonoOrStereoscopicEye.Mono ,FRUSTUMS[0].NearCorners);
            camera.CalculateFrustumCorners(new Rect(0,0,1,1), shadowFarClip,Camera.MonoOrStereoscopicEye.Mono ,FRUSTUMS[0].FarCorners);
            for (var i = 0; i < 4; i++)
            {
                FRUSTUMS[0].NearCorners[i] = camera.transform.TransformPoint(FRUSTUMS[0].NearCorners[i]);
                FRUSTUMS[0].FarCorners[i] = camera.transform.TransformPoint(FRUSTUMS[0].FarCorners[i]);
            }

            var lightSpaceFrunsum = LIGHT_SPACE_FRUSTUMS[0];
            var splitSphereCenter = Vector3.zero;
            var nearAveragePointWS = Vector3.zero;
            var farAveragePointWS = Vector3.zero;
            var splitSphereRadius = 0f;
            for (var j = 0; j < 4; j++)
            {
                nearAveragePointWS += FRUSTUMS[0].NearCorners[j] * 0.25f;
                farAveragePointWS += FRUSTUMS[0].FarCorners[j] * 0.25f;
            }
            splitSphereCenter = Vector3.Lerp(nearAveragePointWS, farAveragePointWS, 0.5f);
            // InverseTransformPoint gives light-local coordinates, so x and y span the shadow
            // plane and z runs along the light's forward axis. The light's scale is included.
            var lightSpaceCenter = light.transform.InverseTransformPoint(splitSphereCenter);
            var lightSpaceCameraLocation = light.transform.InverseTransformPoint(camera.transform.position);
            splitSphereRadius = Mathf.Max(Vector3.Distance(FRUSTUMS[0].FarCorners[0],splitSphereCenter),Vector3.Distance(FRUSTUMS[0].NearCorners[0],splitSphereCenter));
                
            for (var j = 0; j < 4; j++)
            {
                lightSpaceFrunsum.NearCorners[j] = light.transform.InverseTransformPoint(FRUSTUMS[0].NearCorners[j]);
                lightSpaceFrunsum.FarCorners[j] = light.transform.InverseTransformPoint(FRUSTUMS[0].FarCorners[j]);
            }

            // The box's x and y extents start as the min and max over all eight light-space
            // corners.
            FLOAT_ARRAY[0] = lightSpaceFrunsum.NearCorners[0].x;
            FLOAT_ARRAY[1] = lightSpaceFrunsum.NearCorners[1].x;
            FLOAT_ARRAY[2] = lightSpaceFrunsum.NearCorners[2].x;
            FLOAT_ARRAY[3] = lightSpaceFrunsum.NearCorners[3].x;
            FLOAT_ARRAY[4] = lightSpaceFrunsum.FarCorners[0].x;
            FLOAT_ARRAY[5] = lightSpaceFrunsum.FarCorners[1].x;
            FLOAT_ARRAY[6] = lightSpaceFrunsum.FarCorners[2].x;
            FLOAT_ARRAY[7] = lightSpaceFrunsum.FarCorners[3].x;
            var minX = Mathf.Min(FLOAT_ARRAY);
            var maxX = Mathf.Max(FLOAT_ARRAY);
            
            FLOAT_ARRAY[0] = lightSpaceFrunsum.NearCorners[0].y;
            FLOAT_ARRAY[1] = lightSpaceFrunsum.NearCorners[1].y;
            FLOAT_ARRAY[2] = lightSpaceFrunsum.NearCorners[2].y;
            FLOAT_ARRAY[3] = lightSpaceFrunsum.NearCorners[3].y;
            FLOAT_ARRAY[4] = lightSpaceFrunsum.FarCorners[0].y;
            FLOAT_ARRAY[5] = lightSpaceFrunsum.FarCorners[1].y;
            FLOAT_ARRAY[6] = lightSpaceFrunsum.FarCorners[2].y;
            FLOAT_ARRAY[7] = lightSpaceFrunsum.FarCorners[3].y;
            var minY = Mathf.Min(FLOAT_ARRAY);
            var maxY = Mathf.Max(FLOAT_ARRAY);
            
            // On each axis, the side away from the camera is widened to the split sphere's edge.
            // Example: centre x 10, radius 5, corner x range 7..12 and camera x 4 give offsetDir.x
            // −6, so maxX becomes 15 and minX stays 7. The box is then 8 wide instead of 5.
            var offsetDir = lightSpaceCameraLocation - lightSpaceCenter;
            if (offsetDir.x < 0)
            {
                maxX = splitSphereRadius + lightSpaceCenter.x;
            }
            else
            {
                minX = -splitSphereRadius + lightSpaceCenter.x;
            }
            
            if (offsetDir.y < 0)
            {
                maxY = splitSphereRadius + lightSpaceCenter.y;
            }
            else
            {
                minY = -splitSphereRadius + lightSpaceCenter.y;
            }
            
            // Depth always spans the full sphere diameter around the centre, whatever the corners'
            // z values.
            var minZ = -splitSphereRadius + lightSpaceCenter.z;
            var maxZ = splitSphereRadius + lightSpaceCenter.z;
            var near = -50;
            var far = maxZ - minZ;
            // LightCameraOrthParam packs (width over height, half the height, near, far). Example:
            // an 8 by 10 box gives 0.8 and 5, with near fixed at −50 and far equal to the
            // diameter.
            var scaleX = (maxX - minX) / (maxY - minY);
            var scaleY = (maxY - minY) * 0.5f;
            // The light camera sits at the box's x-y centre on its minZ face, converted back to
            // world space.
            var offset = new Vector3(minX + (maxX - minX)*0.5f,
                minY + (maxY - minY)*0.5f, minZ);
            shadowSliceData.LightCameraWorldPosition = light.transform.TransformPoint(offset);
            shadowSliceData.LightCameraOrthParam = new Vector4(scaleX,scaleY,near,far);
        }
        
        /// <summary>
        /// Splits the camera range into QualitySettings.shadowCascades slices and fits a padded
        /// light-space box and a culling sphere to each. It writes those, plus the tile offsets,
        /// into shadowSliceData. The array must hold at least that many entries, with Resolution
        /// already set.
        /// </summary>
        public static void ComputeShadowSliceData(Light light, Camera camera,float farClipPlane, ShadowSliceData[] shadowSliceData)
        {
            float shadowFarClip = farClipPlane;
            float nearClipPlane = camera.nearClipPlane;
            // Each split is shadowFarClip times the quality split ratio plus the near plane,
            // except the last far split, which is shadowFarClip itself. Example: far 100, near 0.3
            // and split 0.25 give slices 0.3..25.3 and 25.3..100.
            if (QualitySettings.shadowCascades == 2)
            {
                NEAR_SPLIT[0] = nearClipPlane;
                NEAR_SPLIT[1] = shadowFarClip * QualitySettings.shadowCascade2Split + nearClipPlane;
                FAR_SPLIT[0] = shadowFarClip * QualitySettings.shadowCascade2Split + nearClipPlane;
                FAR_SPLIT[1] = shadowFarClip;
            }
            else if(QualitySettings.shadowCascades == 4)
            {
                NEAR_SPLIT[0] = nearClipPlane;
                NEAR_SPLIT[1] = shadowFarClip * QualitySettings.shadowCascade4Split.x + nearClipPlane;
                NEAR_SPLIT[2] = shadowFarClip * QualitySettings.shadowCascade4Split.y + nearClipPlane;
                NEAR_SPLIT[3] = shadowFarClip * QualitySettings.shadowCascade4Split.z + nearClipPlane;
                FAR_SPLIT[0] = shadowFarClip * QualitySettings.shadowCascade4Split.x + nearClipPlane;
                FAR_SPLIT[1] = shadowFarClip * QualitySettings.shadowCascade4Split.y + nearClipPlane;
                FAR_SPLIT[2] = shadowFarClip * QualitySettings.shadowCascade4Split.z + nearClipPlane;
                FAR_SPLIT[3] = shadowFarClip;
            }
            
            
            // For counts other than 2 or 4, NEAR_SPLIT and FAR_SPLIT are not written above, so the
            // slices use values stored by an earlier call, or zero.
            for (int i = 0; i < QualitySettings.shadowCascades; i++)
            {
                camera.CalculateFrustumCorners(new Rect(0,0,1,1), NEAR_SPLIT[i],Camera.MonoOrStereoscopicEye.Mono ,FRUSTUMS[i].NearCorners);
                camera.CalculateFrustumCorners(new Rect(0,0,1,1), FAR_SPLIT[i], Camera.MonoOrStereoscopicEye.Mono, FRUSTUMS[i].FarCorners);
                for (var j = 0; j < 4; j++)
                {
                    FRUSTUMS[i].NearCorners[j] = camera.transform.TransformPoint(FRUSTUMS[i].NearCorners[j]);
                    FRUSTUMS[i].FarCorners[j] = camera.transform.TransformPoint(FRUSTUMS[i].FarCorners[j]);
                }
                
            }

            for (var i = 0; i < QualitySettings.shadowCascades; i++)
            {
                // LIGHT_SPACE_FRUSTUMS[i] is overwritten for this cascade, and the world-space
                // corners stay in FRUSTUMS[i] until the next call.
                var lightSpaceFrunsum = LIGHT_SPACE_FRUSTUMS[i];
                var splitSphereCenter = Vector3.zero;
                var nearAveragePointWS = Vector3.zero;
                var farAveragePointWS = Vector3.zero;
                var splitSphereRadius = 0f;
                for (var j = 0; j < 4; j++)
                {
                    nearAveragePointWS += FRUSTUMS[i].NearCorners[j] * 0.25f;
                    farAveragePointWS += FRUSTUMS[i].FarCorners[j] * 0.25f;
                }
                // Lerp with t = 1 returns farAveragePointWS, so each cascade's sphere is centred
                // on the average of its far face, where the single-box overload uses t = 0.5. The
                // radius is the larger distance from that point to near or far corner 0.
                splitSphereCenter = Vector3.Lerp(nearAveragePointWS, farAveragePointWS, 1f);
                splitSphereRadius = Mathf.Max(Vector3.Distance(FRUSTUMS[i].FarCorners[0],splitSphereCenter),Vector3.Distance(FRUSTUMS[i].NearCorners[0],splitSphereCenter));
                var lightSpaceCenter = light.transform.InverseTransformPoint(splitSphereCenter);
                var lightSpaceCameraLocation = light.transform.InverseTransformPoint(camera.transform.position);
                for (var j = 0; j < 4; j++)
                {
                    lightSpaceFrunsum.NearCorners[j] = light.transform.InverseTransformPoint(FRUSTUMS[i].NearCorners[j]);
                    lightSpaceFrunsum.FarCorners[j] = light.transform.InverseTransformPoint(FRUSTUMS[i].FarCorners[j]);
                }

                //处理剔除抖动
                var offsetBoxLen = ShadowBoxOffset * (i + 1);
                
                FLOAT_ARRAY[0] = lightSpaceFrunsum.NearCorners[0].x;
                FLOAT_ARRAY[1] = lightSpaceFrunsum.NearCorners[1].x;
                FLOAT_ARRAY[2] = lightSpaceFrunsum.NearCorners[2].x;
                FLOAT_ARRAY[3] = lightSpaceFrunsum.NearCorners[3].x;
                FLOAT_ARRAY[4] = lightSpaceFrunsum.FarCorners[0].x;
                FLOAT_ARRAY[5] = lightSpaceFrunsum.FarCorners[1].x;
                FLOAT_ARRAY[6] = lightSpaceFrunsum.FarCorners[2].x;
                FLOAT_ARRAY[7] = lightSpaceFrunsum.FarCorners[3].x;
                var minX = Mathf.Min(FLOAT_ARRAY);
                var maxX = Mathf.Max(FLOAT_ARRAY);
                
                FLOAT_ARRAY[0] = lightSpaceFrunsum.NearCorners[0].y;
                FLOAT_ARRAY[1] = lightSpaceFrunsum.NearCorners[1].y;
                FLOAT_ARRAY[2] = lightSpaceFrunsum.NearCorners[2].y;
                FLOAT_ARRAY[3] = lightSpaceFrunsum.NearCorners[3].y;
                FLOAT_ARRAY[4] = lightSpaceFrunsum.FarCorners[0].y;
                FLOAT_ARRAY[5] = lightSpaceFrunsum.FarCorners[1].y;
                FLOAT_ARRAY[6] = lightSpaceFrunsum.FarCorners[2].y;
                FLOAT_ARRAY[7] = lightSpaceFrunsum.FarCorners[3].y;
                var minY = Mathf.Min(FLOAT_ARRAY);
                var maxY = Mathf.Max(FLOAT_ARRAY);

                // Each light-space axis of the camera direction is clamped to ±0.2, divided by 0.2
                // and mapped to t in 0..1. At t = 0 the max side reaches the sphere edge and the
                // min side keeps the tight corner value, and at t = 1 it is the other way round.
                // Example: offsetDir.x −0.1 gives t 0.25, so maxX = 0.75·(centre+radius) +
                // 0.25·(tight maxX). Both sides then grow by offsetBoxLen. A camera exactly at the
                // centre normalizes to zero and gives t 0.5.
                var offsetDir = (lightSpaceCameraLocation - lightSpaceCenter).normalized;
                var offsetMax = 0.2f;
                var offsetUseX = Mathf.Clamp(offsetDir.x,-offsetMax,offsetMax);
                var offsetUseY = Mathf.Clamp(offsetDir.y,-offsetMax,offsetMax);
                offsetUseX = offsetUseX / offsetMax;
                offsetUseY = offsetUseY / offsetMax;

                offsetUseX = offsetUseX * 0.5f + 0.5f;
                offsetUseY = offsetUseY * 0.5f + 0.5f;
                maxX = Mathf.Lerp(splitSphereRadius + lightSpaceCenter.x, maxX, offsetUseX) + offsetBoxLen;
                minX = Mathf.Lerp(minX, -splitSphereRadius + lightSpaceCenter.x, offsetUseX) - offsetBoxLen;
                maxY = Mathf.Lerp(splitSphereRadius + lightSpaceCenter.y, maxY, offsetUseY) + offsetBoxLen;
                minY = Mathf.Lerp(minY, -splitSphereRadius + lightSpaceCenter.y, offsetUseY) - offsetBoxLen;
                // Depth spans the full sphere diameter, and near keeps the fixed −50 of the
                // single-box overload.
                var minZ = -splitSphereRadius + lightSpaceCenter.z;
                var maxZ = splitSphereRadius + lightSpaceCenter.z;
                var near = -50;
                var far = maxZ - minZ;
                var scaleX = (maxX - minX) / (maxY - minY);
                var scaleY = (maxY - minY) * 0.5f;
                var offset = new Vector3(minX + (maxX - minX)*0.5f,
                    minY + (maxY - minY)*0.5f, minZ);
                // CullingSphere holds the world-space centre in xyz and the radius in w.
                // RefreshShaderProperty later squares the radius.
                shadowSliceData[i].CullingSphere = new Vector4(splitSphereCenter.x,splitSphereCenter.y,splitSphereCenter.z, splitSphereRadius);
                // Tiles fill a two-column grid: cascade 0 at (0,0), 1 at (Resolution,0), 2 at
                // (0,Resolution) and 3 at (Resolution,Resolution). This matches the side-by-side
                // two-tile and square four-tile atlases from GetShadowResolutionAtlas.
                shadowSliceData[i].OffsetX = (i % 2) * shadowSliceData[i].Resolution;
                shadowSliceData[i].OffsetY = (i / 2) * shadowSliceData[i].Resolution;
                shadowSliceData[i].LightCameraWorldPosition = light.transform.TransformPoint(offset);
                shadowSliceData[i].LightCameraOrthParam = new Vector4(scaleX,scaleY,near,far);
            }
        }

        /// <summary>
        /// Along with the light camera and culling sphere, this stores each cascade's world-space
        /// corners and the corners of the light box built for it. Those corner arrays are allocated
        /// on every call, so the stored CameraFrunsum and LightFrunsum survive later calls.
        /// LIGHT_SPACE_FRUSTUMS is still reused as scratch.
        /// </summary>
        public static void ComputeShadowSliceDataBake3(Light light, Camera camera,float farClipPlane, ShadowSliceData[] shadowSliceData)
        {
            var shadowSliceFrunsum = new FrustumCorners[4]; 
            // These planes are used below to test whether points at the sphere's light-space x
            // edges are visible from the camera.
            var mainCameraFrustumPlanes = GeometryUtility.CalculateFrustumPlanes(camera);
            for (var j = 0; j < 4; j++)
            {
                shadowSliceFrunsum[j] = new FrustumCorners()
                {
                    FarCorners = new Vector3[4],
                    NearCorners = new Vector3[4],
                };
            }
            float shadowFarClip = farClipPlane;
            float nearClipPlane = camera.nearClipPlane;

            // Splits are computed as in the cascaded ComputeShadowSliceData, but into fresh local
            // arrays, so counts other than 2 or 4 leave them at zero.
            float[] nearSplit = new float[4];
            float[] farSplit = new float[4];
            
            if (QualitySettings.shadowCascades == 2)
            {
                nearSplit[0] = nearClipPlane;
                nearSplit[1] = shadowFarClip * QualitySettings.shadowCascade2Split + nearClipPlane;
                farSplit[0] = shadowFarClip * QualitySettings.shadowCascade2Split + nearClipPlane;
                farSplit[1] = shadowFarClip;
            }
            else if(QualitySettings.shadowCascades == 4)
            {
                nearSplit[0] = nearClipPlane;
                nearSplit[1] = shadowFarClip * QualitySettings.shadowCascade4Split.x + nearClipPlane;
                nearSplit[2] = shadowFarClip * QualitySettings.shadowCascade4Split.y + nearClipPlane;
                nearSplit[3] = shadowFarClip * QualitySettings.shadowCascade4Split.z + nearClipPlane;
                farSplit[0] = shadowFarClip * QualitySettings.shadowCascade4Split.x + nearClipPlane;
                farSplit[1] = shadowFarClip * QualitySettings.shadowCascade4Split.y + nearClipPlane;
                farSplit[2] = shadowFarClip * QualitySettings.shadowCascade4Split.z + nearClipPlane;
                farSplit[3] = shadowFarClip;
            }

            
            for (int i = 0; i < QualitySettings.shadowCascades; i++)
            {
                camera.CalculateFrustumCorners(new Rect(0,0,1,1), nearSplit[i],Camera.MonoOrStereoscopicEye.Mono ,shadowSliceFrunsum[i].NearCorners);
                camera.CalculateFrustumCorners(new Rect(0,0,1,1), farSplit[i], Camera.MonoOrStereoscopicEye.Mono, shadowSliceFrunsum[i].FarCorners);
                for (var j = 0; j < 4; j++)
                {
                    shadowSliceFrunsum[i].NearCorners[j] = camera.transform.TransformPoint(shadowSliceFrunsum[i].NearCorners[j]);
                    shadowSliceFrunsum[i].FarCorners[j] = camera.transform.TransformPoint(shadowSliceFrunsum[i].FarCorners[j]);
                }
                
            }
            for (var i = 0; i < QualitySettings.shadowCascades; i++)
            {
                var lightSpaceFrunsum = LIGHT_SPACE_FRUSTUMS[i];
                var splitSphereCenter = Vector3.zero;
                var splitSphereRadius = 0f;
                // The cascade's centre, halfway between the averages of its near and far corners.
                for (var j = 0; j < 4; j++)
                {
                    splitSphereCenter += (shadowSliceFrunsum[i].NearCorners[j] + shadowSliceFrunsum[i].FarCorners[j]) * 0.125f;
                }
                
                // The next line overwrites this value: the radius that is kept is the distance
                // from the camera to this cascade's first far corner.
                splitSphereRadius = Mathf.Max(Vector3.Distance(shadowSliceFrunsum[i].NearCorners[0], splitSphereCenter), Vector3.Distance(shadowSliceFrunsum[i].FarCorners[0], splitSphereCenter));
                splitSphereRadius = Vector3.Distance(shadowSliceFrunsum[i].FarCorners[0], camera.transform.position);
                // The extents below are taken from this centre in the light's local space.
                var lightSpaceCenter = light.transform.InverseTransformPoint(splitSphereCenter);
                for (var j = 0; j < 4; j++)
                {
                    lightSpaceFrunsum.NearCorners[j] = light.transform.InverseTransformPoint(shadowSliceFrunsum[i].NearCorners[j]) - lightSpaceCenter;
                    lightSpaceFrunsum.FarCorners[j] = light.transform.InverseTransformPoint(shadowSliceFrunsum[i].FarCorners[j]) - lightSpaceCenter;
                }
                var fLAS_LIGHT_SPACE_FRUSTUMSx = new[]
                {
                    lightSpaceFrunsum.NearCorners[0].x,
                    lightSpaceFrunsum.NearCorners[1].x,
                    lightSpaceFrunsum.NearCorners[2].x,
                    lightSpaceFrunsum.NearCorners[3].x,
                    lightSpaceFrunsum.FarCorners[0].x,
                    lightSpaceFrunsum.FarCorners[1].x,
                    lightSpaceFrunsum.FarCorners[2].x,
                    lightSpaceFrunsum.FarCorners[3].x
                };
                var fLAS_LIGHT_SPACE_FRUSTUMSy = new[]
                {
                    lightSpaceFrunsum.NearCorners[0].y,
                    lightSpaceFrunsum.NearCorners[1].y,
                    lightSpaceFrunsum.NearCorners[2].y,
                    lightSpaceFrunsum.NearCorners[3].y,
                    lightSpaceFrunsum.FarCorners[0].y,
                    lightSpaceFrunsum.FarCorners[1].y,
                    lightSpaceFrunsum.FarCorners[2].y,
                    lightSpaceFrunsum.FarCorners[3].y
                };
                var fLAS_LIGHT_SPACE_FRUSTUMSz = new[]
                {
                    lightSpaceFrunsum.NearCorners[0].z,
                    lightSpaceFrunsum.NearCorners[1].z,
                    lightSpaceFrunsum.NearCorners[2].z,
                    lightSpaceFrunsum.NearCorners[3].z,
                    lightSpaceFrunsum.FarCorners[0].z,
                    lightSpaceFrunsum.FarCorners[1].z,
                    lightSpaceFrunsum.FarCorners[2].z,
                    lightSpaceFrunsum.FarCorners[3].z
                };
                // Tight extents of this cascade's corners, measured from lightSpaceCenter.
                var minX = Mathf.Min(fLAS_LIGHT_SPACE_FRUSTUMSx);
                var maxX = Mathf.Max(fLAS_LIGHT_SPACE_FRUSTUMSx);
                var minY = Mathf.Min(fLAS_LIGHT_SPACE_FRUSTUMSy);
                var maxY = Mathf.Max(fLAS_LIGHT_SPACE_FRUSTUMSy);
                var minZ = Mathf.Min(fLAS_LIGHT_SPACE_FRUSTUMSz);
                var maxZ = Mathf.Max(fLAS_LIGHT_SPACE_FRUSTUMSz);

                // If the point one radius along the light's −x from the centre is inside the
                // camera's view, minX is pushed out to the full radius, and the +x test below does
                // the same for maxX. This only shifts the culling-sphere centre computed next,
                // since the box is reset to a cube afterwards.
                if (IsPointInFrustum(
                        light.transform.TransformPoint(lightSpaceCenter - new Vector3(splitSphereRadius,0,0)),
                        mainCameraFrustumPlanes))
                {
                    minX = -splitSphereRadius;
                }
                if (IsPointInFrustum(
                        light.transform.TransformPoint(lightSpaceCenter + new Vector3(splitSphereRadius,0,0)),
                        mainCameraFrustumPlanes))
                {
                    maxX = splitSphereRadius;
                }
                
                // The culling sphere is re-centred on the middle of this light-space box,
                // converted back to world space, and its radius stays splitSphereRadius.
                splitSphereCenter = light.transform.TransformPoint(lightSpaceCenter + new Vector3(minX + (maxX - minX)*0.5f,
                    minY + (maxY - minY)*0.5f, minZ + (maxZ - minZ)*0.5f));

                // The light box becomes a cube of side 2·radius around lightSpaceCenter, so scaleX
                // is 1 and scaleY equals the radius. Example: radius 20 gives orthographic size 20
                // and far 40.
                minZ = minY = minX = -splitSphereRadius;
                maxZ = maxY = maxX = splitSphereRadius;
                // near is set to −farClipPlane here rather than the fixed −50 of the non-bake
                // overloads.
                var near = -farClipPlane;
                var far = maxZ - minZ;
                var scaleX = (maxX - minX) / (maxY - minY);
                var scaleY = (maxY - minY) * 0.5f;
                // The light camera sits at the centre of the cube's minZ face, that is,
                // lightSpaceCenter moved back by the radius along z.
                var offset = lightSpaceCenter + new Vector3(minX + (maxX - minX)*0.5f,
                minY + (maxY - minY)*0.5f, minZ);
                shadowSliceData[i].CullingSphere = new Vector4(splitSphereCenter.x,splitSphereCenter.y,splitSphereCenter.z, splitSphereRadius);
                shadowSliceData[i].OffsetX = (i % 2) * shadowSliceData[i].Resolution;
                shadowSliceData[i].OffsetY = (i / 2) * shadowSliceData[i].Resolution;
                shadowSliceData[i].LightCameraWorldPosition = light.transform.TransformPoint(offset);
                shadowSliceData[i].LightCameraOrthParam = new Vector4(scaleX,scaleY,near,far);
                var lightCameaFrunsum = new FrustumCorners()
                {
                    FarCorners = new Vector3[4],
                    NearCorners = new Vector3[4],
                };
                // Corner order: the near face is at minZ and the far face at maxZ, each running
                // (min,min), (max,min), (max,max), (min,max) in x and y. FilterShadowRenderObject
                // builds its planes from this order.
                lightCameaFrunsum.NearCorners[0] = light.transform.TransformPoint(lightSpaceCenter + new Vector3(minX, minY, minZ));
                lightCameaFrunsum.NearCorners[1] = light.transform.TransformPoint(lightSpaceCenter + new Vector3(maxX, minY, minZ));
                lightCameaFrunsum.NearCorners[2] = light.transform.TransformPoint(lightSpaceCenter + new Vector3(maxX, maxY, minZ));
                lightCameaFrunsum.NearCorners[3] = light.transform.TransformPoint(lightSpaceCenter + new Vector3(minX, maxY, minZ));
                lightCameaFrunsum.FarCorners[0] = light.transform.TransformPoint(lightSpaceCenter + new Vector3(minX, minY, maxZ));
                lightCameaFrunsum.FarCorners[1] = light.transform.TransformPoint(lightSpaceCenter + new Vector3(maxX, minY, maxZ));
                lightCameaFrunsum.FarCorners[2] = light.transform.TransformPoint(lightSpaceCenter + new Vector3(maxX, maxY, maxZ));
                lightCameaFrunsum.FarCorners[3] = light.transform.TransformPoint(lightSpaceCenter + new Vector3(minX, maxY, maxZ));

                shadowSliceData[i].CameraFrunsum = shadowSliceFrunsum[i];
                shadowSliceData[i].LightFrunsum = lightCameaFrunsum;
            }
        }

        /// <summary>
        /// Each cascade's light box here is the union, through ComputeLightBox, of its own tight
        /// light-space bounds and every earlier cascade's box. Unlike in Bake3, the extents are
        /// absolute light-local coordinates rather than offsets from the centre. Every working
        /// array is allocated per call.
        /// </summary>
        public static void ComputeShadowSliceDataBake(Light light, Camera camera,float farClipPlane, ShadowSliceData[] shadowSliceData)
        {
            var shadowSliceFrunsum = new FrustumCorners[4]; 
            for (var j = 0; j < 4; j++)
            {
                shadowSliceFrunsum[j] = new FrustumCorners()
                {
                    FarCorners = new Vector3[4],
                    NearCorners = new Vector3[4],
                };
            }
            float shadowFarClip = farClipPlane;
            float nearClipPlane = camera.nearClipPlane;

            float[] nearSplit = new float[4];
            float[] farSplit = new float[4];

            if (QualitySettings.shadowCascades == 2)
            {
                nearSplit[0] = nearClipPlane;
                nearSplit[1] = shadowFarClip * QualitySettings.shadowCascade2Split + nearClipPlane;
                farSplit[0] = shadowFarClip * QualitySettings.shadowCascade2Split + nearClipPlane;
                farSplit[1] = shadowFarClip;
            }
            else if(QualitySettings.shadowCascades == 4)
            {
                nearSplit[0] = nearClipPlane;
                nearSplit[1] = shadowFarClip * QualitySettings.shadowCascade4Split.x + nearClipPlane;
                nearSplit[2] = shadowFarClip * QualitySettings.shadowCascade4Split.y + nearClipPlane;
                nearSplit[3] = shadowFarClip * QualitySettings.shadowCascade4Split.z + nearClipPlane;
                farSplit[0] = shadowFarClip * QualitySettings.shadowCascade4Split.x + nearClipPlane;
                farSplit[1] = shadowFarClip * QualitySettings.shadowCascade4Split.y + nearClipPlane;
                farSplit[2] = shadowFarClip * QualitySettings.shadowCascade4Split.z + nearClipPlane;
                farSplit[3] = shadowFarClip;
            }

            
            for (int i = 0; i < QualitySettings.shadowCascades; i++)
            {
                camera.CalculateFrustumCorners(new Rect(0,0,1,1), nearSplit[i],Camera.MonoOrStereoscopicEye.Mono ,shadowSliceFrunsum[i].NearCorners);
                camera.CalculateFrustumCorners(new Rect(0,0,1,1), farSplit[i], Camera.MonoOrStereoscopicEye.Mono, shadowSliceFrunsum[i].FarCorners);
                for (var j = 0; j < 4; j++)
                {
                    shadowSliceFrunsum[i].NearCorners[j] = camera.transform.TransformPoint(shadowSliceFrunsum[i].NearCorners[j]);
                    shadowSliceFrunsum[i].FarCorners[j] = camera.transform.TransformPoint(shadowSliceFrunsum[i].FarCorners[j]);
                }
                
            }
            // Running union stored as minX, maxX, minY, maxY, minZ, maxZ. It is seeded with
            // float.MaxValue and float.MinValue so the first cascade's values always replace it,
            // and ComputeLightBox reads only the first six entries.
            var lastCaclMinMaxZ = new[]
            {
                float.MaxValue, float.MinValue,
                float.MaxValue, float.MinValue,
                float.MaxValue, float.MinValue,
                float.MaxValue, float.MinValue,
            };
            // A new light-space corner set is allocated for each cascade instead of reusing
            // LIGHT_SPACE_FRUSTUMS.
            for (var i = 0; i < QualitySettings.shadowCascades; i++)
            {
                var lightSpaceFrunsum = new FrustumCorners()
                {
                    FarCorners = new Vector3[4],
                    NearCorners = new Vector3[4],
                };
                var splitSphereCenter = Vector3.zero;
                var nearAveragePointWS = Vector3.zero;
                var farAveragePointWS = Vector3.zero;
                var splitSphereRadius = 0f;
                for (var j = 0; j < 4; j++)
                {
                    nearAveragePointWS += shadowSliceFrunsum[i].NearCorners[j] * 0.25f;
                    farAveragePointWS += shadowSliceFrunsum[i].FarCorners[j] * 0.25f;
                }

                // Centre and radius are computed as in the single-box overload: halfway between
                // the near and far averages, with the larger distance to near or far corner 0.
                splitSphereCenter = Vector3.Lerp(nearAveragePointWS, farAveragePointWS, 0.5f);
                splitSphereRadius = Mathf.Max(Vector3.Distance(shadowSliceFrunsum[i].NearCorners[0], splitSphereCenter), Vector3.Distance(shadowSliceFrunsum[i].FarCorners[0], splitSphereCenter));
                for (var j = 0; j < 4; j++)
                {
                    lightSpaceFrunsum.NearCorners[j] = light.transform.InverseTransformPoint(shadowSliceFrunsum[i].NearCorners[j]);
                    lightSpaceFrunsum.FarCorners[j] = light.transform.InverseTransformPoint(shadowSliceFrunsum[i].FarCorners[j]);
                }
                
                var fLAS_LIGHT_SPACE_FRUSTUMSx = new[]
                {
                    lightSpaceFrunsum.NearCorners[0].x,
                    lightSpaceFrunsum.NearCorners[1].x,
                    lightSpaceFrunsum.NearCorners[2].x,
                    lightSpaceFrunsum.NearCorners[3].x,
                    lightSpaceFrunsum.FarCorners[0].x,
                    lightSpaceFrunsum.FarCorners[1].x,
                    lightSpaceFrunsum.FarCorners[2].x,
                    lightSpaceFrunsum.FarCorners[3].x
                };
                var fLAS_LIGHT_SPACE_FRUSTUMSy = new[]
                {
                    lightSpaceFrunsum.NearCorners[0].y,
                    lightSpaceFrunsum.NearCorners[1].y,
                    lightSpaceFrunsum.NearCorners[2].y,
                    lightSpaceFrunsum.NearCorners[3].y,
                    lightSpaceFrunsum.FarCorners[0].y,
                    lightSpaceFrunsum.FarCorners[1].y,
                    lightSpaceFrunsum.FarCorners[2].y,
                    lightSpaceFrunsum.FarCorners[3].y
                };
                var fLAS_LIGHT_SPACE_FRUSTUMSz = new[]
                {
                    lightSpaceFrunsum.NearCorners[0].z,
                    lightSpaceFrunsum.NearCorners[1].z,
                    lightSpaceFrunsum.NearCorners[2].z,
                    lightSpaceFrunsum.NearCorners[3].z,
                    lightSpaceFrunsum.FarCorners[0].z,
                    lightSpaceFrunsum.FarCorners[1].z,
                    lightSpaceFrunsum.FarCorners[2].z,
                    lightSpaceFrunsum.FarCorners[3].z
                };
                // Tight bounds of this cascade's eight corners in light-local space, before
                // merging.
                var minX = Mathf.Min(fLAS_LIGHT_SPACE_FRUSTUMSx);
                var maxX = Mathf.Max(fLAS_LIGHT_SPACE_FRUSTUMSx);
                var minY = Mathf.Min(fLAS_LIGHT_SPACE_FRUSTUMSy);
                var maxY = Mathf.Max(fLAS_LIGHT_SPACE_FRUSTUMSy);
                var minZ = Mathf.Min(fLAS_LIGHT_SPACE_FRUSTUMSz);
                var maxZ = Mathf.Max(fLAS_LIGHT_SPACE_FRUSTUMSz);
                // After this call the box covers this cascade and every earlier one. Example:
                // cascade 0 with x −3..4, then cascade 1 with x −2..9, gives cascade 1 x −3..9.
                ComputeLightBox(ref minX,ref  maxX,ref minY,ref maxY, ref minZ,ref maxZ, lastCaclMinMaxZ);

                var near = -farClipPlane;
                var far = maxZ - minZ;
                var scaleX = (maxX - minX) / (maxY - minY);
                // The stored orthographic size is half the box height minus 0.25 light-local
                // units. Example: a height of 40 gives 19.75, while scaleX still uses the full
                // height.
                var scaleY = (maxY - minY) * 0.5f - 0.25f;
                var offset = new Vector3(minX + (maxX - minX)*0.5f,
                    minY + (maxY - minY)*0.5f, minZ);
                // The culling sphere is this cascade's own sphere, not the merged box.
                shadowSliceData[i].CullingSphere = new Vector4(splitSphereCenter.x,splitSphereCenter.y,splitSphereCenter.z, splitSphereRadius);
                shadowSliceData[i].OffsetX = (i % 2) * shadowSliceData[i].Resolution;
                shadowSliceData[i].OffsetY = (i / 2) * shadowSliceData[i].Resolution;
                shadowSliceData[i].LightCameraWorldPosition = light.transform.TransformPoint(offset);
                shadowSliceData[i].LightCameraOrthParam = new Vector4(scaleX,scaleY,near,far);
                var lightCameaFrunsum = new FrustumCorners()
                {
                    FarCorners = new Vector3[4],
                    NearCorners = new Vector3[4],
                };
                // These corners are built from the raw light-space extents without
                // lightSpaceCenter added. ComputeShadowSliceDataBake3 takes its extents from the
                // cascade's centre, so it adds lightSpaceCenter back.
                lightCameaFrunsum.NearCorners[0] = light.transform.TransformPoint(new Vector3(minX, minY, minZ));
                lightCameaFrunsum.NearCorners[1] = light.transform.TransformPoint(new Vector3(maxX, minY, minZ));
                lightCameaFrunsum.NearCorners[2] = light.transform.TransformPoint(new Vector3(maxX, maxY, minZ));
                lightCameaFrunsum.NearCorners[3] = light.transform.TransformPoint(new Vector3(minX, maxY, minZ));
                lightCameaFrunsum.FarCorners[0] = light.transform.TransformPoint(new Vector3(minX, minY, maxZ));
                lightCameaFrunsum.FarCorners[1] = light.transform.TransformPoint(new Vector3(maxX, minY, maxZ));
                lightCameaFrunsum.FarCorners[2] = light.transform.TransformPoint(new Vector3(maxX, maxY, maxZ));
                lightCameaFrunsum.FarCorners[3] = light.transform.TransformPoint(new Vector3(minX, maxY, maxZ));

                // CameraFrunsum stores this call's freshly allocated world-space cascade corners.
                shadowSliceData[i].CameraFrunsum = shadowSliceFrunsum[i];
                shadowSliceData[i].LightFrunsum = lightCameaFrunsum;
            }
        }
        
        /// <summary>
        /// Converts bias settings given in texels into the light box's units. For an orthographic
        /// projection m00 is 2/width, so 2/m00 is the box width, and dividing by the resolution
        /// gives one texel. Example: m00 0.02 means width 100, and at 1024 texels a texel is about
        /// 0.098. shadowBias 1 then gives −0.098, and soft shadows multiply that by 2.5 to about
        /// −0.244. z and w are zero.
        /// </summary>
        public static Vector4 GetShadowBias(float shadowBias,float shadowNormalBias,Matrix4x4 lightProjectionMatrix,float shadowResolution,bool softShadows)
        {
            float frustumSize = 2.0f / lightProjectionMatrix.m00;

            float texelSize = frustumSize / shadowResolution;
            float depthBias = -shadowBias * texelSize;
            float normalBias = -shadowNormalBias * texelSize;
            if (softShadows)
            {
                const float kernelRadius = 2.5f;
                depthBias *= kernelRadius;
                normalBias *= kernelRadius;
            }

            return new Vector4(depthBias, normalBias, 0.0f, 0.0f);
        }

        /// <summary>
        /// Returns the positive texel size with no bias factor, scaled by 2.5 for soft shadows.
        /// Example: width 100 at 1024 texels gives about 0.098, or about 0.244 with soft shadows.
        /// </summary>
        public static float GetShadowBiasScale(Matrix4x4 lightProjectionMatrix,float shadowResolution,bool softShadows)
        {
            float frustumSize = 2.0f / lightProjectionMatrix.m00;

            float texelSize = frustumSize / shadowResolution;
            if (softShadows)
            {
                const float kernelRadius = 2.5f;
                texelSize *= kernelRadius;
            }

            return texelSize;
        }
        
                    
        /// <summary>
        /// Uploads all four slots of matrices, culling spheres and bias scales whatever the cascade
        /// count. datas and cascadedBiasScaleArray therefore need at least four entries, and slots
        /// beyond the cascade count carry whatever they hold.
        /// </summary>
        public static void RefreshShaderProperty(ShadowSliceData[] datas,float shadowStrength,bool softShadow,bool pixelBias,float[] cascadedBiasScaleArray)
        {
            for (var i = 0; i < 4; i++)
            {
                MAIN_LIGHT_SHADOW_MATRICES[i] = datas[i].ShadowTransform;
            }
            Shader.SetGlobalMatrixArray(WORLD_TO_SHADOW,MAIN_LIGHT_SHADOW_MATRICES);
            Shader.SetGlobalVector(CASCADE_SHADOW_SPLIT_SPHERES0,datas[0].CullingSphere);
            Shader.SetGlobalVector(CASCADE_SHADOW_SPLIT_SPHERES1,datas[1].CullingSphere);
            Shader.SetGlobalVector(CASCADE_SHADOW_SPLIT_SPHERES2,datas[2].CullingSphere);
            Shader.SetGlobalVector(CASCADE_SHADOW_SPLIT_SPHERES3,datas[3].CullingSphere);
            // Radii are sent squared, so a radius of 20 becomes 400, which lets a shader compare
            // squared distances without a square root.
            Shader.SetGlobalVector(CASCADE_SHADOW_SPLIT_SPHERE_RADII,new Vector4(
                datas[0].CullingSphere.w * datas[0].CullingSphere.w,
                datas[1].CullingSphere.w * datas[1].CullingSphere.w,
                datas[2].CullingSphere.w * datas[2].CullingSphere.w,
                datas[3].CullingSphere.w * datas[3].CullingSphere.w));
            // x is the strength, y and z are 1 or 0 flags for soft shadows and pixel bias, and w
            // is 0.
            Shader.SetGlobalVector(SHADOW_PARAMS,new Vector4(shadowStrength,softShadow?1:0,pixelBias?1:0,0));
            Shader.SetGlobalVector(CASCADE_SHADOW_BIAS_SCALE,new Vector4(cascadedBiasScaleArray[0],cascadedBiasScaleArray[1],cascadedBiasScaleArray[2],cascadedBiasScaleArray[3]));
        }
        
        /// <summary>
        /// Calls testAABBSuccessCb for each object that has a Collider whose world-space bounds
        /// touch or lie within the box. Objects with no Collider are never reported. Each list
        /// entry is reported at most once, on its first matching collider, so an object listed
        /// twice is reported twice.
        /// </summary>
        public static void FilterShadowRenderObject(FrustumCorners frustum, List<GameObject> objects,
            Action<GameObject> testAABBSuccessCb)
        {
            // The planes are built from points of the given box. Each one faces inward, given the
            // light box corner order.
            var cameraPlane = new[]
            {
                new Plane(frustum.NearCorners[0], frustum.NearCorners[1], frustum.NearCorners[2]),
                new Plane(frustum.FarCorners[0], frustum.FarCorners[2], frustum.FarCorners[1]),
                new Plane(frustum.NearCorners[0], frustum.NearCorners[3], frustum.FarCorners[0]),
                new Plane(frustum.NearCorners[1], frustum.FarCorners[1], frustum.NearCorners[2]),
                new Plane(frustum.NearCorners[0], frustum.FarCorners[0], frustum.NearCorners[1]),
                new Plane(frustum.NearCorners[3], frustum.NearCorners[2], frustum.FarCorners[3]),
            };
            // One component list is reused for every object so that no list is allocated per
            // object.
            var comList = new List<Component>();
            foreach (var obj in objects)
            {
                obj.GetComponents(typeof(Collider), comList);
                foreach (var com in comList)
                {
                    // TestPlanesAABB is true when the bounds are inside or cross all six planes.
                    // The break skips the remaining colliders, so the callback fires once for this
                    // object.
                    if (com is Collider temp && GeometryUtility.TestPlanesAABB(cameraPlane, temp.bounds))
                    {
                        testAABBSuccessCb(obj);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Merges the given extents into the running box and hands back the merged extents. For
        /// each bound, a more extreme value is written into box; otherwise the box's value replaces
        /// the argument. Example: box minX −3 and a new minX −2 leave the box at −3 and set minX to
        /// −3. A value equal to the stored one takes the else branch and comes back unchanged.
        /// </summary>
        private static void ComputeLightBox(ref float minX, ref float maxX, ref float minY, ref float maxY,
            ref float minZ, ref float maxZ, float[] box)
        {
            if (minX < box[0])
            {
                box[0] = minX;
            }
            else
            {
                minX = box[0];
            }

            if (maxX > box[1])
            {
                box[1] = maxX;
            }
            else
            {
                maxX = box[1];
            }
            
            if (minY < box[2])
            {
                box[2] = minY;
            }
            else
            {
                minY = box[2];
            }

            if (maxY > box[3])
            {
                box[3] = maxY;
            }
            else
            {
                maxY = box[3];
            }
            if (minZ < box[4])
            {
                box[4] = minZ;
            }
            else
            {
                minZ = box[4];
            }

            if (maxZ > box[5])
            {
                box[5] = maxZ;
            }
            else
            {
                maxZ = box[5];
            }
        }
    }
}
