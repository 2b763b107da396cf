// Marshal delegates of the binding generator that Com.Garroza.Injectablehelper's connectors use and that no file of the first commit declares
// (its own __NamespaceMapping__.cs is absent). The other twelve it uses are the internal ones in
// Com.Salesforce.Marketingcloud/src/__NamespaceMapping__.cs, so Com.Garroza.Injectablehelper builds in one assembly with Com.Salesforce.Marketingcloud.
using System;

internal delegate int _JniMarshal_PPF_I (IntPtr jnienv, IntPtr klass, float p0);
internal delegate float _JniMarshal_PPI_F (IntPtr jnienv, IntPtr klass, int p0);
internal delegate int _JniMarshal_PPI_I (IntPtr jnienv, IntPtr klass, int p0);
internal delegate int _JniMarshal_PPLI_I (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
internal delegate IntPtr _JniMarshal_PPLLI_L (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, int p2);
internal delegate IntPtr _JniMarshal_PPLLLL_L (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
internal delegate float _JniMarshal_PPL_F (IntPtr jnienv, IntPtr klass, IntPtr p0);
