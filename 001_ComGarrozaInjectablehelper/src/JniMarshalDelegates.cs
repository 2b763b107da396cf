// Marshal delegates of the binding generator that 001's connectors use and that no file of the first commit declares
// (its own __NamespaceMapping__.cs is absent). The other twelve it uses are the internal ones in
// 005_Com/src/__NamespaceMapping__.cs, so 001 builds in one assembly with 005.
using System;

internal delegate int _JniMarshal_PPF_I (IntPtr jnienv, IntPtr klass, float p0);
internal delegate float _JniMarshal_PPI_F (IntPtr jnienv, IntPtr klass, int p0);
internal delegate int _JniMarshal_PPI_I (IntPtr jnienv, IntPtr klass, int p0);
internal delegate int _JniMarshal_PPLI_I (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
internal delegate IntPtr _JniMarshal_PPLLI_L (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, int p2);
internal delegate IntPtr _JniMarshal_PPLLLL_L (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
internal delegate float _JniMarshal_PPL_F (IntPtr jnienv, IntPtr klass, IntPtr p0);
