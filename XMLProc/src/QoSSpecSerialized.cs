namespace XMLProc
{
    using System.Xml.Serialization;

    public class QoSSpecSerialized
    {
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class QoSSpec
        {

            private System.Collections.Generic.List<QoSOntologyReferences> qoSOntologyReferencesField;

            private System.Collections.Generic.List<QoSCharacteristic> qoSCharacteristicField;

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("QoSOntologyReferences")]
            public System.Collections.Generic.List<QoSOntologyReferences> QoSOntologyReferences
            {
                get
                {
                    return this.qoSOntologyReferencesField;
                }
                set
                {
                    this.qoSOntologyReferencesField = value;
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("QoSCharacteristic")]
            public System.Collections.Generic.List<QoSCharacteristic> QoSCharacteristic
            {
                get
                {
                    return this.qoSCharacteristicField;
                }
                set
                {
                    this.qoSCharacteristicField = value;
                }
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class QoSOntologyReferences
        {

            private System.Collections.Generic.List<string> referenceField;

            /// <remarks/>
            public System.Collections.Generic.List<string> Reference
            {
                get
                {
                    return this.referenceField;
                }
                set
                {
                    this.referenceField = value;
                }
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class Reference
        {

            private System.Collections.Generic.List<string> textField;

            /// <remarks/>
            [System.Xml.Serialization.XmlTextAttribute()]
            public System.Collections.Generic.List<string> Text
            {
                get
                {
                    return this.textField;
                }
                set
                {
                    this.textField = value;
                }
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class QoSCharacteristic
        {

            private string nameField;

            private System.Collections.Generic.List<QoSSpecSerialized.Metric> metricsField;

            /// <remarks/>
            public string Name
            {
                get
                {
                    return this.nameField;
                }
                set
                {
                    this.nameField = value;
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("Metrics")]
            public System.Collections.Generic.List<QoSSpecSerialized.Metric> Metrics
            {
                get
                {
                    return this.metricsField;
                }
                set
                {
                    this.metricsField = value;
                }
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class Metric
        {

            private string associatedOperationField;

            private string nameField;

            private string minValueField;

            private string maxValueField;

            private string unitField;

            /// <remarks/>
            public string AssociatedOperation
            {
                get
                {
                    return this.associatedOperationField;
                }
                set
                {
                    this.associatedOperationField = value;
                }
            }

            /// <remarks/>
            public string Name
            {
                get
                {
                    return this.nameField;
                }
                set
                {
                    this.nameField = value;
                }
            }

            /// <remarks/>
            public string MinValue
            {
                get
                {
                    return this.minValueField;
                }
                set
                {
                    this.minValueField = value;
                }
            }

            /// <remarks/>
            public string MaxValue
            {
                get
                {
                    return this.maxValueField;
                }
                set
                {
                    this.maxValueField = value;
                }
            }

            /// <remarks/>
            public string Unit
            {
                get
                {
                    return this.unitField;
                }
                set
                {
                    this.unitField = value;
                }
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class Metrics
        {

            private QoSSpecSerialized.Metric metricField;

            /// <remarks/>
            public QoSSpecSerialized.Metric Metric
            {
                get
                {
                    return this.metricField;
                }
                set
                {
                    this.metricField = value;
                }
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class Name
        {

            private System.Collections.Generic.List<string> textField;

            /// <remarks/>
            [System.Xml.Serialization.XmlTextAttribute()]
            public System.Collections.Generic.List<string> Text
            {
                get
                {
                    return this.textField;
                }
                set
                {
                    this.textField = value;
                }
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class MaxValue
        {

            private System.Collections.Generic.List<string> textField;

            /// <remarks/>
            [System.Xml.Serialization.XmlTextAttribute()]
            public System.Collections.Generic.List<string> Text
            {
                get
                {
                    return this.textField;
                }
                set
                {
                    this.textField = value;
                }
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class MinValue
        {

            private System.Collections.Generic.List<string> textField;

            /// <remarks/>
            [System.Xml.Serialization.XmlTextAttribute()]
            public System.Collections.Generic.List<string> Text
            {
                get
                {
                    return this.textField;
                }
                set
                {
                    this.textField = value;
                }
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class Unit
        {

            private System.Collections.Generic.List<string> textField;

            /// <remarks/>
            [System.Xml.Serialization.XmlTextAttribute()]
            public System.Collections.Generic.List<string> Text
            {
                get
                {
                    return this.textField;
                }
                set
                {
                    this.textField = value;
                }
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:uk.ac.lancs.comp.qosont")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:uk.ac.lancs.comp.qosont", IsNullable = false)]
        public class AssociatedOperation
        {

            private System.Collections.Generic.List<string> textField;

            /// <remarks/>
            [System.Xml.Serialization.XmlTextAttribute()]
            public System.Collections.Generic.List<string> Text
            {
                get
                {
                    return this.textField;
                }
                set
                {
                    this.textField = value;
                }
            }
        }
    }
}
